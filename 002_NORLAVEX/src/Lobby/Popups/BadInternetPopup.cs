/*
 * Shows a connection-quality popup driven by a BadInternetModel. OnStart subscribes to the model's
 * state changes, wires the exit and try-again buttons, then applies the current quality at once.
 * Uncomfortable quality hides both the button container and the image. Any other quality hides the
 * container and starts a wait, after which Update shows the container and image again. Opening
 * fires a signal carrying the quality, and destruction fires one that also carries how long the
 * popup was open.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Signals;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups
{
    public class BadInternetPopup : WindowPresenter<BadInternetModel>
    {
        /// <summary>
        /// Zero means a started wait ends on the very next Update, since the check is _timer &gt;=
        /// WaitTime.
        /// </summary>
        private const float WaitTime = 0f;
        
        [Inject, UsedImplicitly]
        private readonly SignalBus _signalBus;
              
        private Transform _containerGameObject;
        private Transform _imageTransform;
        
        private Button _exitButton;
        private Button _tryAgainButton;
        
        private float _timer;
        private bool _isWait;

        private BadInternetModel _badInternetModel;
        private float _openTime;

        public override void BindComponents()
        {
            BindComponent("Container", out _containerGameObject);
            BindComponent("Image", out _imageTransform);
            BindComponent("Container/ExitButton", out _exitButton);
            BindComponent("Container/TryAgainButton", out _tryAgainButton);
        }

        protected override void OnStart()
        {
            base.OnStart();

            _badInternetModel = Data;

            _badInternetModel.ChangeStateEvent += OnChangeStateEvent;
            _exitButton.onClick.AddListener(OnExitButtonClick);
            _tryAgainButton.onClick.AddListener(OnTryAgainButtonClick);
            
            // Applies the quality the model already holds instead of waiting for the first change
            // event.
            OnChangeStateEvent(_badInternetModel.ConnectionQuality);
            
            _signalBus.Fire(new BadInternetOpenSignal
            {
                ConnectionQuality = _badInternetModel.ConnectionQuality
            });

            // Real time, unaffected by time scale. OnDestroy subtracts it, so opening at 100.0 and
            // closing at 112.5 reports 12.5 seconds.
            _openTime = Time.realtimeSinceStartup;
        }

        protected override void OnDestroy()
        {
            // The close signal is fired before unsubscribing, and it still reads the model's
            // current quality.
            _signalBus.Fire(new BadInternetCloseSignal
            {
                ConnectionQuality = _badInternetModel.ConnectionQuality,
                Time = Time.realtimeSinceStartup - _openTime,
            });

            _badInternetModel.ChangeStateEvent -= OnChangeStateEvent;
            _exitButton.onClick.RemoveListener(OnExitButtonClick);
            _tryAgainButton.onClick.RemoveListener(OnTryAgainButtonClick);
            
            base.OnDestroy();
        }

        protected override void Update()
        {
            if (!_isWait)
            {
                return;
            }

            _timer += Time.deltaTime;

            if (_timer >= WaitTime)
            {
                _isWait = false;
                
                _containerGameObject.gameObject.SetActive(true);
                _imageTransform.gameObject.SetActive(true);

                // If the quality has become Uncomfortable during the wait, only the image stays
                // visible.
                if (_badInternetModel.ConnectionQuality == ConnectionQuality.Uncomfortable)
                {
                    _containerGameObject.gameObject.SetActive(false);
                    return;
                }
                
                _containerGameObject.gameObject.SetActive(true);
            }
        }

        private void OnTryAgainButtonClick()
        {
            _containerGameObject.gameObject.SetActive(false);

            // Hides the buttons and restarts the wait. Update shows them again once the timer
            // reaches WaitTime.
            _timer = 0;
            _isWait = true;
        }

        private void OnExitButtonClick()
        {
            // Exit ends the battle as a disconnect. The popup itself is not closed here.
            _signalBus.Fire(new BattleEndSignal
            {
                Disconnect = true,
            });
        }

        private void OnChangeStateEvent(ConnectionQuality state)
        {
            // The decision comes from the model's ConnectionQuality, not from the passed state.
            if (_badInternetModel.ConnectionQuality == ConnectionQuality.Uncomfortable)
            {
                _containerGameObject.gameObject.SetActive(false);
                _imageTransform.gameObject.SetActive(false);
                return;
            }

            _containerGameObject.gameObject.SetActive(false);

            _timer = 0;
            _isWait = true;
        }
    }
}
