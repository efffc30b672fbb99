/*
 * Waiting overlay that stays invisible for its first half second, then darkens the screen and
 * shows a loader. Short waits therefore never flash on screen.
 */
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;
using UnityEngine.UI;


namespace NORLAVEX.Lobby.Popups
{
    public sealed class WaitingPresenter : WindowPresenter
    {
        private Image _background;
        private Transform _loaderTransform;
        
        private float _enableTime;
        private bool _needEnable;

        private Color32 _color;

        public override void BindComponents()
        {
            base.BindComponents();
            
            BindComponent("PopupBlackout", out _background);
            BindComponent("Loader", out _loaderTransform);
            
            // Black at alpha 120 of 255, about 47% opacity, applied once the delay passes.
            _color = new Color32(0, 0, 0, 120);
        }

        protected override void OnInit()
        {
            base.OnInit();

            _background.color = Color.clear;
            _loaderTransform.gameObject.SetActive(false);

            // Each OnInit restarts the half-second countdown, which Update drains with scaled
            // Time.deltaTime.
            _enableTime = 0.5f;
            _needEnable = true;
        }

        protected override void Update()
        {
            base.Update();

            if (!_needEnable)
            {
                return;
            }
            
            _enableTime -= Time.deltaTime;

            if (_enableTime >= 0)
            {
                return;
            }

            _background.color = _color;
            _loaderTransform.gameObject.SetActive(true);

            // Cleared so the reveal runs only once per init.
            _needEnable = false;
        }
    }
}
