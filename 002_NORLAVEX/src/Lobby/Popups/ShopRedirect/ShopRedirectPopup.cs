/*
 * Shows a popup when the player's wallet falls short of a price, displaying the current balance of
 * that currency against the required amount and offering a button to the matching shop section.
 * OnInit subscribes to the model's reactive price, so the shortage check runs on each price value
 * it delivers, and the popup closes itself once the wallet covers the price. Child components are
 * bound by name in BindComponents. The button listener is attached in OnStart. OnDestroy detaches
 * the listener and disposes the subscription.
 */
#region Using Directives

using System;
using Design.Model.Complex;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.Shop;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

#endregion

namespace NORLAVEX.Lobby.Popups.ShopRedirect
{
    public class ShopRedirectPopup : WindowPresenter<ShopRedirectPopupModel>
    {
        #region Init Data
        
        /// <summary>
        /// Wallet injected by Zenject that supplies the soft and hard balances and computes the
        /// shortage against a price.
        /// </summary>
        [Inject][UsedImplicitly]
        private readonly IWalletModel _wallet;
        
        /// <summary>
        /// Icon used when the price is in soft currency; set in the Unity inspector, as is the
        /// hard-currency icon below.
        /// </summary>
        [SerializeField][UsedImplicitly]
        private Sprite _softCurrencyIcon;
        
        [SerializeField][UsedImplicitly]
        private Sprite _hardCurrencyIcon;
        
        #endregion
        
        #region Bindings Data
        
        /// <summary>
        /// These fields are filled by BindComponents from child objects named "Amount", "Img" and
        /// "GoToButton", and are read by OnStart, OnDestroy and UpdateShortage.
        /// </summary>
        private TextMeshProUGUI _amountText;
        private Image _currencyImage;
        private Button _shopButton;
        
        #endregion
        
        /// <summary>
        /// Subscription created in OnInit; OnDestroy uses a null-conditional dispose, which covers
        /// the case where OnInit never ran.
        /// </summary>
        private IDisposable _priceSubscription;
        
        #region BindComponents
        
        public override void BindComponents()
        {
            base.BindComponents();
            
            BindComponent("Amount", out _amountText);
            BindComponent("Img", out _currencyImage);
            BindComponent("GoToButton", out _shopButton);
        }
        
        #endregion

        #region Unity Callbacks
        
        protected override void OnStart()
        {
            base.OnStart();
            _shopButton.onClick.AddListener(OnGoToButtonClick);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _shopButton.onClick.RemoveListener(OnGoToButtonClick);
            
            _priceSubscription?.Dispose();
        }
        
        #endregion

        #region Initialization
        
        protected override void OnInit()
        {
            base.OnInit();
            
            // A UniRx ReactiveProperty delivers its current value on subscription, so the popup is
            // filled, or closed, during initialisation.
            _priceSubscription = Data.Price.Subscribe(UpdateShortage);
        }

        /// <summary>
        /// Chooses the icon and balance for the price's currency, then either shows
        /// "balance/required" with the balance wrapped in a colour tag, or closes. For example, a
        /// 500 soft price with 120 soft in the wallet and a positive shortage gives the text 120
        /// (coloured) followed by "/500".
        /// </summary>
        private void UpdateShortage(Price price)
        {
            Sprite currencyIcon;
            
            var currencyAmount = 0;
            
            switch (Data.Price.Value.Currency)
            {
                case Design.Model.Enums.Currency.Soft:
                    currencyIcon = _softCurrencyIcon;
                    currencyAmount = _wallet.Soft.Value;
                    break;
                case Design.Model.Enums.Currency.Hard:
                    currencyIcon = _hardCurrencyIcon;
                    currencyAmount = _wallet.Hard.Value;
                    break;
                // Only Soft and Hard are handled; any other currency throws here, as it does in
                // OnGoToButtonClick.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            _currencyImage.sprite = currencyIcon;

            var shortage = _wallet.GetShortage(Data.Price.Value);
            
            if (shortage > 0)
            {
                _amountText.text = $"<color=#D04C4D>{currencyAmount}</color>/{Data.Price.Value.Amount}";
            }
            else
            {
                // Reached when GetShortage returns zero or less, meaning the wallet already covers
                // the price, so the popup has nothing to show.
                Close();
            }
        }
        
        #endregion
        
        #region Callbacks

        /// <summary>
        /// Closes the popup first, then opens the shop screen on the section matching the price's
        /// currency.
        /// </summary>
        private void OnGoToButtonClick()
        {
            Close();
            
            ShopSection section;
            
            switch (Data.Price.Value.Currency)
            {
                case Design.Model.Enums.Currency.Soft:
                    section = ShopSection.SoftCurrency;
                    break;
                case Design.Model.Enums.Currency.Hard:
                    section = ShopSection.HardCurrency;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            
            ViewFacade.OpenScreen<ShopPresenter>(new ShopPresenterData
            {
                ActiveSection = section
            }, true);
        }
        
        #endregion
    }
}
