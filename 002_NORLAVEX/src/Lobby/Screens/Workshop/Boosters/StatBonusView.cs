/*
 * Shows one stat bonus of a booster: the stat's characteristics icon and its level gain with a
 * plus sign, so a LevelGain of 2 reads "+2".
 */
using Design.Model.Entity;
using JetBrains.Annotations;
using NORLAVEX.Factory;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public class StatBonusView : MonoBehaviour
    {
        [Inject, UsedImplicitly] private IIconFactory _iconFactory;

        [SerializeField, UsedImplicitly] private Image _icon;
        [SerializeField, UsedImplicitly] private TMP_Text _bonus;

        public void Init(UpgradeInfluence upgradeInfluence)
        {
            var value = upgradeInfluence.LevelGain;

            _icon.sprite = _iconFactory.CreateIcon(IconType.Characteristics, upgradeInfluence.Upgrade.AssetName);
            _bonus.text = $"+{value}";
        }
    }
}
