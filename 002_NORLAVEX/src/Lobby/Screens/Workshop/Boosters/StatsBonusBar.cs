/*
 * Shows a booster's stat bonus through a single StatBonusView, hiding it when there is nothing to
 * show.
 */
using System.Collections.Generic;
using Design.Model.Entity;
using JetBrains.Annotations;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public class StatsBonusBar : MonoBehaviour
    {
        [SerializeField, UsedImplicitly] private StatBonusView _statBonusView;

        public void Init(List<UpgradeInfluence> upgradeInfluences)
        {
            // Only the first influence with a non-null Upgrade is shown; any later ones are
            // ignored.
            var upgradeInfluence = upgradeInfluences.Find(ui => ui.Upgrade != null);

            if (upgradeInfluence != null)
            {
                _statBonusView.gameObject.SetActive(true);
                _statBonusView.Init(upgradeInfluence);
            }
            else
            {
                _statBonusView.gameObject.SetActive(false);
            }
        }
    }
}
