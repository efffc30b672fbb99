/*
 * Declares reactive soft and hard currency, with shortage, sufficiency and charge operations that
 * each take a Price.
 */
using Design.Model.Complex;
using UniRx;

namespace NORLAVEX.Lobby.Profile
{
    public interface IWalletModel
    {
        ReactiveProperty<int> Soft { get; }
        ReactiveProperty<int> Hard { get; }
        void Charge(Price price);
        int GetShortage(Price price);
        bool IsEnoughCurrency(Price price);
    }
}
