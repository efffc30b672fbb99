using System.Collections.Generic;
using System.Linq;
using Design.Model.Complex;
using Design.Model.Enums;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.Workshop.Materials;

namespace NORLAVEX.Lobby.Popups.BuyMaterials
{
    /// <summary>
    /// The materials a craft or combine lacks and what buying them costs: each missing unit at its
    /// material's convert price. Price is an empty price when nothing is missing.
    /// </summary>
    public class BuyMaterialsModel
    {
        public BuyMaterialsModel(List<MaterialItemModel> materials)
        {
            Materials = materials.Where(m => m.IsBuy).ToList();
            Price = new Price
            {
                Currency = Materials.Count > 0 ? Materials[0].ConvertPrice.Currency : Currency.Soft,
                Amount = Materials.Sum(m => (m.RequiredMaterialAmount - m.Amount) * m.ConvertPrice.Amount)
            };
        }

        public List<MaterialItemModel> Materials { get; }

        public Price Price { get; }

        /// <summary>
        /// The first price the wallet can't pay: the given price together with the materials when
        /// both are in one currency, else each on its own; null when the wallet can pay.
        /// </summary>
        public Price GetUnpaidPrice(IWalletModel wallet, Price price)
        {
            if (Price.Currency == price.Currency)
            {
                var total = new Price {Currency = price.Currency, Amount = price.Amount + Price.Amount};
                return wallet.IsEnoughCurrency(total) ? null : total;
            }

            return !wallet.IsEnoughCurrency(price) ? price : !wallet.IsEnoughCurrency(Price) ? Price : null;
        }
    }
}
