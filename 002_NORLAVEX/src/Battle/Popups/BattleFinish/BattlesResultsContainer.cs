using JetBrains.Annotations;
using NORLAVEX.Battle.Domain;
using TMPro;
using UnityEngine;

namespace NORLAVEX.Battle.Popups.BattleFinish
{
    /// <summary>
    /// The result lines of the end-of-match popup: kills, damage dealt, rating and time in battle.
    /// </summary>
    public class BattlesResultsContainer : MonoBehaviour
    {
        [SerializeField, UsedImplicitly] private TMP_Text _kills;
        [SerializeField, UsedImplicitly] private TMP_Text _damage;
        [SerializeField, UsedImplicitly] private TMP_Text _rating;
        [SerializeField, UsedImplicitly] private TMP_Text _time;

        /// <summary>
        /// The time shows as minutes and seconds, e.g. 7 min 5 s as "07:05".
        /// </summary>
        public void Initialize(BattleFinishModel model)
        {
            _kills.text = model.Kills.ToString();
            _damage.text = model.DealDamage.ToString();
            _rating.text = model.Rating.ToString();
            _time.text = string.Format("{0:00}:{1:00}", (int) model.TimeInBattle.TotalMinutes, model.TimeInBattle.Seconds);
        }
    }
}
