/*
 * Tracks soft and hard currency balances as reactive integers and applies prices to them.
 * IsEnoughCurrency and GetShortage compare a price with the matching balance, and Charge deducts
 * it. Charge does no balance check, so callers test affordability first.
 */
using System;
using Loging;
using Design.Model.Complex;
using UniRx;

namespace NORLAVEX.Lobby.Profile
{
    public sealed class WalletModel : IWalletModel
    {
        public WalletModel()
        {
            Soft = new ReactiveProperty<int>();
            Hard = new ReactiveProperty<int>();
        }

        public ReactiveProperty<int> Soft { get; }
        public ReactiveProperty<int> Hard { get; }

        /// <summary>
        /// A null price only logs a market warning and leaves the balances untouched, while an
        /// unknown currency throws.
        /// </summary>
        public void Charge(Price price)
        {
            if (price == null)
            {
                LogService.Warning(this, LogType.Market, "cannot charge: price is null");
                return;
            }

            switch (price.Currency)
            {
                case Design.Model.Enums.Currency.Soft:
                    // The subtraction is unconditional: charging 150 soft with 100 on hand leaves
                    // -50.
                    Soft.Value -= price.Amount;
                    break;
                case Design.Model.Enums.Currency.Hard:
                    Hard.Value -= price.Amount;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// Returns how much is missing. A price of 150 with 100 on hand gives 50, and with 200 on
        /// hand gives -50, which is clamped to 0. The price must be non-null and use Soft or Hard,
        /// or this throws.
        /// </summary>
        public int GetShortage(Price price)
        {
            var shortage = price.Amount - GetCurrencyValue(price.Currency);
            return shortage < 0 ? 0 : shortage;
        }
        
        /// <summary>
        /// Unlike Charge and GetShortage, an unknown currency yields false here instead of
        /// throwing.
        /// </summary>
        public bool IsEnoughCurrency(Price price)
        {
            switch (price.Currency)
            {
                case Design.Model.Enums.Currency.Soft:
                    return price.Amount <= Soft.Value;
                case Design.Model.Enums.Currency.Hard:
                    return price.Amount <= Hard.Value;
                default:
                    return false;
            }
        }

        private int GetCurrencyValue(Design.Model.Enums.Currency currency)
        {
            int amount;
            switch (currency)
            {
                case Design.Model.Enums.Currency.Soft:
                    amount = Soft.Value;
                    break;
                case Design.Model.Enums.Currency.Hard:
                    amount = Hard.Value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return amount;
        }
    }
}
