/*
 * Popup presenter with a single back button, which closes the window through the base presenter's
 * OnCloseClick.
 */
using Loging;
using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Lobby.Popups
{
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public sealed class BattleEndPopup : WindowPresenter
    {
        private Button _backButton;

        public override void BindComponents()
        {
            // OnStart and OnDestroy both use _backButton, so they rely on this lookup having
            // filled it.
            BindComponent("Background/BackButton", out _backButton);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _backButton.onClick.AddListener(OnExitButtonClick);
        }

        protected override void OnDestroy()
        {
            // Removing the listener that OnStart added stops the button from calling into a
            // destroyed popup.
            _backButton.onClick.RemoveListener(OnExitButtonClick);
            base.OnDestroy();
        }

        private void OnExitButtonClick()
        {
            OnCloseClick();
        }
    }
}
