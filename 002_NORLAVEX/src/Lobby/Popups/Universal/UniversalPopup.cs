using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Popups.Universal
{
    public class UniversalPopup : WindowPresenter<UniversalPopupModel>
    {
        private Transform _maintenanceContainer;
        private Transform _blockByCountryContainer;
        private Transform _blockByDeviceContainer;
        private Transform _newVersionContainer;

        private Button _closePopupButton;
        private Button _downloadButton;
        private Button _tryAgainButton;
        
        [Inject, UsedImplicitly] private ZenjectSceneLoader _sceneLoader;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        public override void BindComponents()
        {
            BindComponent("MaintenanceContainer", out _maintenanceContainer);
            BindComponent("MaintenanceContainer/Button", out _tryAgainButton);
            BindComponent("BlockByCountryContainer", out _blockByCountryContainer);
            BindComponent("BlockByDeviceContainer", out _blockByDeviceContainer);
            BindComponent("NewVersionContainer", out _newVersionContainer);
            BindComponent("NewVersionContainer/Button", out _downloadButton);
            BindComponent("CloseButton", out _closePopupButton);
        }

        protected override void OnInit()
        {
            _maintenanceContainer.gameObject.SetActive(Data.UniversalPopupType == UniversalPopupType.Maintenance);
            _blockByCountryContainer.gameObject.SetActive(Data.UniversalPopupType == UniversalPopupType.BlockByCountry);
            _blockByDeviceContainer.gameObject.SetActive(Data.UniversalPopupType == UniversalPopupType.BlockByDevice);
            _newVersionContainer.gameObject.SetActive(Data.UniversalPopupType == UniversalPopupType.NewVersion);

            if (Data.UniversalPopupType == UniversalPopupType.NewVersion)
            {
                _closePopupButton.gameObject.SetActive(Data.VersionCheckResult == VersionCheckResult.UpdateRecommended);
            }

            else if (Data.UniversalPopupType == UniversalPopupType.BlockByDevice || Data.UniversalPopupType == UniversalPopupType.Maintenance)
            {
                _closePopupButton.gameObject.SetActive(false);
            }
        }

        protected override void OnStart()
        {
            _closePopupButton.onClick.AddListener(OnClosePopupClick);
            _downloadButton.onClick.AddListener(OnDownloadClick);
            _tryAgainButton.onClick.AddListener(OnTryAgainClick);
        }

        protected override void OnDestroy()
        {
            _closePopupButton.onClick.RemoveListener(OnClosePopupClick);
            _downloadButton.onClick.RemoveListener(OnDownloadClick);
            _tryAgainButton.onClick.RemoveListener(OnTryAgainClick);

            base.OnDestroy();
        }

        private void OnClosePopupClick()
        {
            if (Data.UniversalPopupType == UniversalPopupType.NewVersion)
            {
                _signalBus.Fire<StartLoadGameSignal>();
                Close();
            }
            else
            {
                Application.Quit();
            }
        }
        
        private void OnTryAgainClick()
        {
            Close();
            _sceneLoader.LoadScene("Loading");
        }

        private void OnDownloadClick()
        {
#if UNITY_ANDROID
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
#endif
            Close();
        }
    }
}
