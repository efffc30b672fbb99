/*
 * Session-expired popup with a single relogin button. The button reloads the Loading scene through
 * the injected scene loader and then closes the popup.
 */
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups
{
    public sealed class SessionExpiredPresenter : WindowPresenter
    {
        [Inject] private ZenjectSceneLoader _sceneLoader;
        private Button _reloginButton;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("ReloginButton", out _reloginButton);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // The listener is added on enable and removed on disable, so a re-enabled popup holds
            // exactly one listener.
            _reloginButton.onClick.AddListener(OnRelogin);
        }

        protected override void OnDisable()
        {
            _reloginButton.onClick.RemoveListener(OnRelogin);

            base.OnDisable();
        }

        private void OnRelogin()
        {
            _sceneLoader.LoadScene("Loading");
            
            Close();
        }
    }
}
