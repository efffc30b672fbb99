/*
 * Time warning popup whose OK button reloads the Loading scene and closes the popup. The listener
 * is added on enable and removed on disable.
 */
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Signals.Room;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups
{
    public sealed class TimeWarningPresenter : WindowPresenter
    {
        [Inject] private ZenjectSceneLoader _sceneLoader;
        private Button _okButton;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("OkButton", out _okButton);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _okButton.onClick.AddListener(OnOk);
        }

        protected override void OnDisable()
        {
            _okButton.onClick.RemoveListener(OnOk);
            base.OnDisable();
        }

        private void OnOk()
        {
            // The scene load is requested before Close, as in the relogin popups.
            _sceneLoader.LoadScene("Loading");
            Close();
        }
    }
}
