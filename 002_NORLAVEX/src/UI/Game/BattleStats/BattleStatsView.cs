/*
 * Shows the live player count from the game statistics service. The view subscribes to its update
 * event in Start and unsubscribes in OnDestroy.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Statistics;
using TMPro;
using UnityEngine;
using Zenject;

namespace NORLAVEX.UI.Game.BattleStats
{
    /// <summary>
    /// Battle HUD counter of the players still alive, refreshed on every statistics update.
    /// </summary>
    public class BattleStatsView : MonoBehaviour
    {
        [Inject, UsedImplicitly]
        private readonly IGameStatisticsService _gameStatisticsService;

        [SerializeField, UsedImplicitly]
        private TMP_Text _aliveCountText;

        [UsedImplicitly]
        private void Start()
        {
            // It subscribes before the first manual refresh, so the text shows a value at once
            // instead of waiting for the next update.
            _gameStatisticsService.StatisticsUpdateEvent += OnStatisticsUpdate;
            OnStatisticsUpdate();
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            // Unsubscribing keeps the service from calling back into a destroyed view.
            _gameStatisticsService.StatisticsUpdateEvent -= OnStatisticsUpdate;
        }

        private void OnStatisticsUpdate()
        {
            _aliveCountText.text = _gameStatisticsService.GetAliveCount().ToString();
        }
    }
}
