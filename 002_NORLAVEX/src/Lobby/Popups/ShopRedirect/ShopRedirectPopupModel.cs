/*
 * Holds the price for the shop-redirect popup in a reactive property that the popup subscribes to.
 */
#region Using Directives

using Design.Model.Complex;
using UniRx;

#endregion

namespace NORLAVEX.Lobby.Popups.ShopRedirect
{
    public class ShopRedirectPopupModel
    {
        public ShopRedirectPopupModel(Price price)
        {
            Price = new ReactiveProperty<Price>(price);
        }

        public IReadOnlyReactiveProperty<Price> Price { get; }
    }
}
