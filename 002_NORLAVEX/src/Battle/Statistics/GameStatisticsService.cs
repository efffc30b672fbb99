/*
 * Keeps per-player battle statistics fed by synced messages. A create message registers a player;
 * a kill message credits the killer and marks the victim dead with its place; a damage message
 * adds to the named player's total. Initialize subscribes the three handlers and Dispose removes
 * them, so updates arrive only between those calls. Only kill handling raises
 * StatisticsUpdateEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using Zenject;

namespace NORLAVEX.Battle.Statistics
{
    public class GameStatisticsService : IGameStatisticsService, IInitializable, IDisposable
    {
        public event Action StatisticsUpdateEvent;
        
        [Inject]
        [UsedImplicitly]
        private IMessageSubscriber _messageSubscriber;

        private readonly Dictionary<int, PlayerInfo> _playerInfos;

        public GameStatisticsService()
        {
            _playerInfos = new Dictionary<int, PlayerInfo>();
        }

        public PlayerInfo GetPlayerInfo(int id)
        {
            // Searches the values by Id rather than using the dictionary key, and returns null
            // when no player matches.
            return _playerInfos.Values.FirstOrDefault(p => p.Id == id);
        }

        public PlayerInfo GetWinnerInfo()
        {
            // The player recorded in place 1 wins. Otherwise the first alive entry found is used,
            // and null is returned if there is neither.
            PlayerInfo playerInfo = _playerInfos.Values.FirstOrDefault(p => p.Place == 1) ??
                                    _playerInfos.Values.FirstOrDefault(p => p.Alive);

            return playerInfo;
        }

        public int GetAliveCount()
        {
            return _playerInfos.Count(playerInfo => playerInfo.Value.Alive);
        }

        public int GetDeathCount()
        {
            return _playerInfos.Count(playerInfo => !playerInfo.Value.Alive);
        }

        public void Initialize()
        {
            _messageSubscriber.Subscribe<CreatePlayerSync>(OnCreatePlayer);
            _messageSubscriber.Subscribe<PlayerKilledSync>(OnPlayerKilled);
            _messageSubscriber.Subscribe<DealDamageSync>(OnDealDamage);
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<CreatePlayerSync>(OnCreatePlayer);
            _messageSubscriber.Unsubscribe<PlayerKilledSync>(OnPlayerKilled);
            _messageSubscriber.Unsubscribe<DealDamageSync>(OnDealDamage);
        }

        private void OnCreatePlayer(CreatePlayerSync syncMessage)
        {
            // A repeated create for the same id replaces the entry, which resets kills, damage and
            // place. A player counts as alive only with health above zero.
            _playerInfos[syncMessage.PlayerId] = new PlayerInfo
            {
                Alive = syncMessage.CurrentHealth > 0,
                Id = syncMessage.PlayerId,
                Kills = 0,
                Name = syncMessage.Name
            };
        }

        private void OnPlayerKilled(PlayerKilledSync syncMessage)
        {
            if (syncMessage.PlayerKilledModel.ImpactOfDeath is ImpactOfPlayer impact)
            {
                // Only player-caused deaths credit a kill. Self-kills and killers with no entry
                // are ignored.
                if (impact.KillerId != syncMessage.PlayerId && _playerInfos.TryGetValue(impact.KillerId, out var info))
                {
                    info.Kills++;
                }
            }

            if (_playerInfos.TryGetValue(syncMessage.PlayerId, out var playerInfo))
            {
                playerInfo.Alive = false;
                playerInfo.Place = syncMessage.Place;
            }

            // Raised even when the victim has no entry.
            StatisticsUpdateEvent?.Invoke();
        }

        private void OnDealDamage(DealDamageSync dealDamageSync)
        {
            if (_playerInfos.TryGetValue(dealDamageSync.PlayerId, out var player))
            {
                // Damage for an unregistered id is dropped.
                player.Damage += dealDamageSync.DamageAmount;
            }
        }
    }
}
