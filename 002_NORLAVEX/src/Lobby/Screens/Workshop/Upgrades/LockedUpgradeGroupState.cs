using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Profile;
using TMPro;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.Workshop.Upgrades
{
    /// <summary>
    /// Stands for upgrade groups not yet open: shows the level the first of them opens at.
    /// </summary>
    public class LockedUpgradeGroupState : MonoBehaviour
    {
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _levelText;

        public void Activate(List<IUpgradeModel> upgrades)
        {
            gameObject.SetActive(true);
            _levelText.text = upgrades[0].Upgrade.OpensFromLevel.ToString();
        }
    }
}
