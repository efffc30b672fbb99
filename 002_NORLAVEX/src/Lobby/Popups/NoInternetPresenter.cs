/*
 * Presents a no-internet or server-error popup from a NoInternetModel. For a server error, OnInit
 * shows the relogin buttons at once. Otherwise it shows a loader, which Update replaces with the
 * buttons after five seconds of real time. OnInit also sets the header text, shows an error code
 * when error info exists and fires a NoInternetSignal. Relogin reloads the Loading scene and
 * closes the popup.
 */
using DG.Tweening;
using JetBrains.Annotations;
using SmartLocalization.Scripts.uGUI;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Popups.Domain;
using NORLAVEX.Lobby.Signals;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups
{
    public sealed class NoInternetPresenter : WindowPresenter<NoInternetModel>
    {
        private const float WaitTime = 5f;
        
        [Inject]
        private ZenjectSceneLoader _sceneLoader;
        [Inject(), UsedImplicitly]
        private SignalBus _signalBus;
        
        private Transform _buttonContainer;
        private LocalizedTextMeshPro _mainText;
        private TextMeshProUGUI _serverErrorText;
        private Transform _loader;
        private Button _reloginButton;

        private float _waitTime;

        public override void BindComponents()
        {
            base.BindComponents();
            
            BindComponent("ButtonContainer", out _buttonContainer);
            BindComponent("Loader", out _loader);
            BindComponent("ButtonContainer/ReloginButton", out _reloginButton);
            BindComponent("ButtonContainer/Text", out _mainText);
            BindComponent("ButtonContainer/ServerErrorText", out _serverErrorText);
        }

        protected override void OnInit()
        {
            base.OnInit();
            
            _buttonContainer.gameObject.SetActive(Data.ServerError);
            _loader.gameObject.SetActive(!Data.ServerError);
            // The deadline is in real time, so a paused or slowed time scale does not delay it.
            _waitTime = Time.realtimeSinceStartup + WaitTime;

            _mainText.UpdateValue(Data.HeaderKey);
            
            _serverErrorText.gameObject.SetActive(Data.ServerError && Data.ErrorInfo != null);

            // The code is shown as the status and server code joined by a dot, so 503 and 12 give
            // 503.12.
            if (Data.ServerError && Data.ErrorInfo != null)
            {
                _serverErrorText.text = $"{Data.ErrorInfo.HttpStatusCode}.{Data.ErrorInfo.ServerCode}";
            }
            
            _signalBus.Fire(new NoInternetSignal
            {
                ErrorInfo = Data.ErrorInfo
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // The listener follows enable and disable, so each enable adds exactly one.
            _reloginButton.onClick.AddListener(OnRelogin);
        }

        protected override void OnDisable()
        {
            _reloginButton.onClick.RemoveListener(OnRelogin);

            base.OnDisable();
        }

        protected override void Update()
        {
            base.Update();

            // Once the buttons are visible, whether from a server error or an earlier timeout,
            // Update does nothing more.
            if (_buttonContainer.gameObject.activeSelf)
            {
                return;
            }

            // Still before the deadline, so the loader stays visible.
            if (_waitTime >= Time.realtimeSinceStartup)
            {
                return;
            }
            
            _buttonContainer.gameObject.SetActive(true);
            _loader.gameObject.SetActive(false);
        }

        private void OnRelogin()
        {
            _sceneLoader.LoadScene("Loading");
            
            Close();
        }
    }
}
