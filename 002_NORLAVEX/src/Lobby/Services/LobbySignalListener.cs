/*
 * Turns two lobby signals into UI navigation. A not-enough-money signal opens a shop redirect
 * popup showing the price. An open-currency-shop signal closes every popup and shows the shop
 * screen on the section for the requested currency. Subscriptions are made in Initialize and
 * removed in Dispose.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups.ShopRedirect;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.Shop;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public class LobbySignalListener : IInitializable, IDisposable
    {
        [Inject, UsedImplicitly]
        private readonly ViewFacade _viewFacade;

        [Inject, UsedImplicitly]
        private readonly IWalletModel _wallet;

        [Inject, UsedImplicitly]
        private readonly SignalBus _signalBus;

        public void Initialize()
        {
            _signalBus.Subscribe<NotEnoughMoneySignal>(OnNotEnoughMoneySignal);
            _signalBus.Subscribe<OpenCurrencyShopSignal>(OnOpenCurrencyShopSignal);
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<NotEnoughMoneySignal>(OnNotEnoughMoneySignal);
            _signalBus.TryUnsubscribe<OpenCurrencyShopSignal>(OnOpenCurrencyShopSignal);
        }

        private void OnNotEnoughMoneySignal(NotEnoughMoneySignal notEnoughMoneySignal)
        {
            // The popup model carries only the price taken from the signal.
            _viewFacade.SetView<ShopRedirectPopup>(ViewLayers.PopupLayer, model: new ShopRedirectPopupModel(notEnoughMoneySignal.Price));
        }
        
        private void OnOpenCurrencyShopSignal(OpenCurrencyShopSignal openCurrencyShopSignal)
        {
            // Popups are closed before the currency is checked, so an unsupported currency still
            // leaves the popup layer empty before the exception is thrown.
            _viewFacade.CloseAllViews(ViewLayers.PopupLayer); 
            ShopSection shopSection;
            // Only Soft and Hard map to a shop section. Any other currency throws
            // ArgumentOutOfRangeException and no shop opens.
            switch (openCurrencyShopSignal.Currency)
            {
                case Design.Model.Enums.Currency.Soft: shopSection = ShopSection.SoftCurrency; break;
                case Design.Model.Enums.Currency.Hard: shopSection = ShopSection.HardCurrency; break;
                default: throw new ArgumentOutOfRangeException(nameof(openCurrencyShopSignal.Currency), openCurrencyShopSignal.Currency, null);
            }

            var screenData = new ShopPresenterData
            {
                ActiveSection = shopSection
            };
            // SetView opens the shop without keeping the current screen to return to.
            _viewFacade.SetView<ShopPresenter>(ViewLayers.ScreenLayer, screenData);
        }
    }
}
