/*
 * Workshop upgrades view. It shows a loader while it asks the character service for upgrades, then
 * builds one group element per manually upgradable upgrade. Upgrades that open at level 1 go to
 * the main layout; later ones go to the secondary layout, or into a locked state when the first of
 * them opens above the player's level. It keeps the points label in step with the profile,
 * re-initializes an element when an upgrade-complete signal arrives, and in debug builds resets
 * upgrades when Space is pressed.
 */
#region

using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.Workshop.Materials;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Pool;
using TMPro;
using UniRx;
using UnityEngine;
using Zenject;

#endregion

namespace NORLAVEX.Lobby.Screens.Workshop.Upgrades
{
    public class UpgradesPresenter : ViewPresenter
    {
        [Inject][UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfileModel;
        [Inject][UsedImplicitly] private readonly UpgradesFactory _upgradesFactory;
        [Inject][UsedImplicitly] private readonly ICharacterService _characterService;
        [Inject][UsedImplicitly] private readonly ILobbyNotificationInfo _lobbyNotificationInfo;
        [Inject][UsedImplicitly] private SignalBus _signalBus;

        private LockedUpgradeGroupState _lockedUpgradeGroupState;

        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        private TextMeshProUGUI _upgradePointsAmount;
        private Transform _mainLayoutTransform;
        private Transform _lockedLayoutTransform;
        private Transform _loaderTransform;
        
        /// <summary>
        /// Holds every created group element; it is used to find the element for an upgrade id and,
        /// when not empty, to show that the elements were already built.
        /// </summary>
        private readonly List<UpgradeGroupElement> _upgradeGroupElements = new List<UpgradeGroupElement>();

        public override void BindComponents()
        {
            BindComponent("Container/PrimaryGroups/LockedUpgradeGroupState", out _lockedUpgradeGroupState);
            BindComponent("Container/UpgradePoints", out _upgradePointsAmount);
            BindComponent("Container/MainGroups/Layout", out _mainLayoutTransform);
            BindComponent("Container/PrimaryGroups/Layout", out _lockedLayoutTransform);
            BindComponent("Loading", out _loaderTransform);
        }

        protected override void OnEnable()
        {
            // Opening the view clears the new-upgrade-points flag before the base enable logic
            // runs.
            _lobbyNotificationInfo.NewUpgradePoints.Value = false;
            base.OnEnable();
        }

        protected override void OnStart()
        {
            _signalBus.Subscribe<UpgradeCompleteSignal>(OnUpgradeComplete);
            _lobbyProfileModel.UpgradePoints
                .Subscribe(OnUpgradePointsChange)
                .AddTo(_disposables);

            _upgradePointsAmount.text = _lobbyProfileModel.UpgradePoints.Value.ToString();
            // The loader stays visible and the main layout stays hidden until the request answers;
            // on failure the loader remains, and nothing is built.
            SetLoader(true);
            _characterService.GetUpgrades(OnGetUpgrades, OnGetUpgradesFail);
        }

        protected override void OnDestroy()
        {
            // TryUnsubscribe does not throw when no subscription exists, for example when OnStart
            // never ran.
            _signalBus.TryUnsubscribe<UpgradeCompleteSignal>(OnUpgradeComplete);
            _disposables.Dispose();
            base.OnDestroy();
        }

        private void OnUpgradeComplete(UpgradeCompleteSignal upgradeCompleteSignal)
        {
            // Only the first element whose group id matches is refreshed, using the service's
            // current list; FirstOrDefault passes null when the service has no such upgrade.
            for (var i = 0; i < _upgradeGroupElements.Count; i++)
            {
                if (_upgradeGroupElements[i].UpgradeGroupId == upgradeCompleteSignal.UpgradeId)
                {
                    _upgradeGroupElements[i].Initialize(_characterService.Upgrades.FirstOrDefault(u =>
                        u.Upgrade.Id == upgradeCompleteSignal.UpgradeId));
                    return;
                }
            }
        }

        private void OnUpgradePointsChange(int value)
        {
            _upgradePointsAmount.text = value.ToString();
        }

        private void OnGetUpgradesFail()
        {
            SetLoader(true);
        }

        private void OnGetUpgrades()
        {
            SetLoader(false);
            InitUpgrades();
        }

        private void InitUpgrades()
        {
            List<IUpgradeModel> upgrades = _characterService.Upgrades;
            // Elements are built only on the first successful load; a later call made while
            // elements exist changes nothing.
            if (_upgradeGroupElements.Count == 0)
            {
                CreateUpgradeGroupElements(upgrades);
                CreateLockedUpgradeGroupElements(upgrades);
            }
        }
        
        private void CreateUpgradeGroupElements(List<IUpgradeModel> upgrades)
        {
            for (int i = 0; i < upgrades.Count; i++)
            {
                if (upgrades[i].Upgrade.OpensFromLevel == 1 && upgrades[i].Upgrade.ManualUpgrade)
                {
                    var upgradeGroupElement = _upgradesFactory.CreateUpgradeGroupElement(_mainLayoutTransform);
                    upgradeGroupElement.Initialize(upgrades[i]);
                    _upgradeGroupElements.Add(upgradeGroupElement);
                }
            }
        }

        private void CreateLockedUpgradeGroupElements(List<IUpgradeModel> upgrades)
        {
            var sortUpgrades = upgrades.Where(u => u.Upgrade.ManualUpgrade && u.Upgrade.OpensFromLevel > 1).ToList();
            var firstItem = sortUpgrades.FirstOrDefault();
            // Only the first filtered upgrade decides the layout. With the player at level 3 and
            // that upgrade opening at 5, the whole group shows as locked, even if later upgrades
            // open lower. If it opens at 3 or below, every filtered upgrade gets an element.
            if (firstItem != null && firstItem.Upgrade.OpensFromLevel > _lobbyProfileModel.Level.Value)
            {
                // locked upgrade group
                _lockedUpgradeGroupState.Activate(sortUpgrades);
            }
            else
            {
                // With no filtered upgrades, firstItem is null, so the locked state is hidden and
                // nothing is added.
                _lockedUpgradeGroupState.gameObject.SetActive(false);
                foreach (var upgrade in sortUpgrades)
                {
                    var upgradeGroupElement = _upgradesFactory.CreateUpgradeGroupElement(_lockedLayoutTransform);
                    upgradeGroupElement.Initialize(upgrade);
                    _upgradeGroupElements.Add(upgradeGroupElement);
                }
            }
        }


        private void SetLoader(bool state)
        {
            // Null-conditional access skips any transform that was not bound; otherwise the loader
            // and the main layout are shown opposite to each other.
            _loaderTransform?.gameObject.SetActive(state);
            _mainLayoutTransform?.gameObject.SetActive(!state);
        }

        /// <summary>
        /// Resets upgrades when Space is pressed in development builds
        /// </summary>
        private void Update()
        {
            if (UnityEngine.Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Space))
            {
                _characterService.ResetUpgrade(OnUpgradesReset);
            }
        }

        private void OnUpgradesReset()
        {
            // Each existing element is re-initialized by its group id from the service's list
            // after the reset; an id missing from that list gives null.
            foreach (var element in _upgradeGroupElements)
            {
                element.Initialize(_characterService.Upgrades.FirstOrDefault(u => u.Upgrade.Id == element.UpgradeGroupId));
            }
        }
    }

    /// <summary>
    /// Switches an upgrade's status display between an unlocked marker and a research cost label;
    /// each setter shows one object and hides the other.
    /// </summary>
    public class UpgradeStatusItem : MonoBehaviour
    {
        [UsedImplicitly, SerializeField]
        private GameObject _unlockedGameObject;
        [UsedImplicitly, SerializeField]
        private GameObject _researchCostGameObject;
        [UsedImplicitly, SerializeField]
        private TextMeshProUGUI _researchCost;
        
        public void SetUnlocked()
        {
            _researchCostGameObject.SetActive(false);
            _unlockedGameObject.SetActive(true);
        }

        public void SetSearchCost(string researchCost, Color color)
        {
            _researchCost.color = color;
            _researchCost.text = researchCost;
            _researchCostGameObject.SetActive(true);
            _unlockedGameObject.SetActive(false);
        }
    }
}
