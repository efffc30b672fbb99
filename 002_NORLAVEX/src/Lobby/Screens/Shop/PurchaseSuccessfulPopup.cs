/*
 * Popup shown after a successful purchase; its Continue button only closes the window through the
 * base close handler. The listener is attached in OnStart and detached in OnDestroy, so
 * BindComponents must have bound the button before OnStart runs.
 */
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class PurchaseSuccessfulPopup : WindowPresenter
    {
        private Button _continueButton;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("ContinueButton", out _continueButton);
        }

        protected override void OnStart()
        {
            base.OnStart();
            
            _continueButton.onClick.AddListener(OnContinueButtonClick);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _continueButton.onClick.RemoveListener(OnContinueButtonClick);
        }
        
        private void OnContinueButtonClick()
        {
            OnCloseClick();
        }
    }
}
