/*
 * Popup shown after a failed purchase; its OK button closes the window through the base close
 * handler. The click listener is added in OnStart and removed in OnDestroy, so the button keeps no
 * handler once the popup is gone.
 */
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class PurchaseFailedPopup : WindowPresenter
    {
        private Button _okButton;
        
        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("OkButton", out _okButton);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _okButton.onClick.AddListener(OnOkButtonClick);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _okButton.onClick.RemoveListener(OnOkButtonClick);
        }

        private void OnOkButtonClick()
        {
            OnCloseClick();
        }
    }
}
