/*
 * Shows one upgrade model as an icon, a localized name and a row of status items, one per upgrade
 * level, and opens the upgrade popup on click. Initialize can run many times. Status items are
 * created on demand and kept, so the row only grows. Each call rewrites the first Levels.Count
 * items from the model's level and the player's upgrade points.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Popups.Upgrade;
using NORLAVEX.Lobby.Profile;
using SmartLocalization.Scripts.uGUI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Upgrades
{
    /// <summary>
    /// One upgrade with a status item per level: researched levels unlocked, the others with their
    /// research cost (red while the points don't reach the next one). A click opens the upgrade
    /// popup while a next level exists.
    /// </summary>
    public class UpgradeGroupElement : MonoBehaviour
    {
        /// <summary>
        /// The red used for the next level's cost when the upgrade points fall short of it.
        /// </summary>
        private static readonly Color ShortColor = new Color32(208, 76, 77, 255);

        [Inject, UsedImplicitly] private readonly UpgradesFactory _upgradesFactory;
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;
        [Inject, UsedImplicitly] private readonly ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfileModel;

        [SerializeField, UsedImplicitly] private Image _icon;
        [SerializeField, UsedImplicitly] private LocalizedTextMeshPro _name;
        [SerializeField, UsedImplicitly] private Transform _statusContainer;
        [SerializeField, UsedImplicitly] private Button _button;

        private readonly List<UpgradeStatusItem> _statusItems = new List<UpgradeStatusItem>();
        private IUpgradeModel _model;

        public int UpgradeGroupId => _model?.Upgrade.Id ?? -1;

        /// <summary>
        /// A null model leaves the element as it was.
        /// </summary>
        public void Initialize(IUpgradeModel model)
        {
            if (model == null)
            {
                return;
            }

            _model = model;
            _icon.sprite = _iconFactory.CreateIcon(IconType.Characteristics, model.Upgrade.AssetName);
            _name.UpdateValue(model.Upgrade.GetLocalizationField());

            var levels = model.Upgrade.Levels;
            // Example: moving from a 3-level upgrade to a 5-level one creates two more items;
            // moving back to 3 levels creates none.
            while (_statusItems.Count < levels.Count)
            {
                _statusItems.Add(_upgradesFactory.CreateUpgradeStatusItem(_statusContainer));
            }

            for (var i = 0; i < levels.Count; i++)
            {
                // Example: at model level 2 with levels 1 to 4, levels 1 and 2 are unlocked. Level
                // 3 shows its cost, in red if points are below it, and level 4 shows its cost in
                // white.
                if (levels[i].Level <= model.Level)
                {
                    _statusItems[i].SetUnlocked();
                }
                else
                {
                    // Only the level right after the current one is compared with the points;
                    // further levels are always white.
                    var isShort = levels[i].Level == model.Level + 1 && _lobbyProfileModel.UpgradePoints.Value < levels[i].ResearchCost;
                    _statusItems[i].SetSearchCost(levels[i].ResearchCost.ToString(), isShort ? ShortColor : Color.white);
                }
            }
        }

        private void Start()
        {
            _button.onClick.AddListener(OnClick);
        }

        private void OnDestroy()
        {
            _button.onClick.RemoveListener(OnClick);
        }

        private void OnClick()
        {
            if (_model?.NextLevelUpgrade != null)
            {
                // The popup takes an UpgradeModel, so any other IUpgradeModel is rebuilt from its
                // upgrade and level.
                _viewFacade.OpenPopup<UpgradePopup>(_model as UpgradeModel ?? new UpgradeModel(_model.Upgrade, _model.Level));
            }
        }
    }
}
