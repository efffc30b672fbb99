/*
 * Fetches the leaderboard through the proxy once and serves later requests from that cache until a
 * BattleEndSignal marks it stale. Initialize subscribes to that signal and Dispose unsubscribes,
 * so invalidation only works after Initialize has run. While processing a response, it sorts the
 * entries by ascending rank, finds the local player's entry by character id, stores that entry on
 * the profile model and trims the list around it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public class LeaderboardService : IInitializable, IDisposable
    {
        [Inject, UsedImplicitly]
        private readonly ILeaderboardProxy _leaderboardProxy;
        
        [Inject, UsedImplicitly]
        private readonly ILobbyProfileModel _lobbyProfileModel;
        
        [Inject, UsedImplicitly]
        private readonly SignalBus _signalBus;

        /// <summary>
        /// Cached list handed to callers by reference, so a caller that edits it changes the cache.
        /// </summary>
        private List<LeaderboardItemModel> _leaderboardItems = new List<LeaderboardItemModel>();
        private bool _isLoadedLeaderboard;


        public void Initialize()
        {
            _signalBus.Subscribe<BattleEndSignal>(OnBattleEnd);
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<BattleEndSignal>(OnBattleEnd);
        }

        /// <summary>
        /// Null or empty responses and request errors are only logged. The callback is not invoked
        /// and the cache stays unloaded, so the next call fetches again.
        /// </summary>
        public void GeLeaderboardItems(Action<List<LeaderboardItemModel>> onSuccessAction)
        {
            if (_isLoadedLeaderboard)
            {
                onSuccessAction?.Invoke(_leaderboardItems);
                return;
            }

            _leaderboardProxy.GetLeaderboard(list =>
            {
                _leaderboardItems.Clear();

                if (list == null || list.Count == 0)
                {
                    LogService.Error(this, LogType.Network, "Leaderboard list is null or empty");
                    return;
                }

                _leaderboardItems = list;
                _leaderboardItems.Sort(SortLeaderboardComparision);
                var myProfile = _leaderboardItems?.FirstOrDefault(l => l.СharacterId == _lobbyProfileModel.CharacterId.Value);
                if (myProfile != null)
                {
                    // Example: 101 entries with the player at rank 150, the highest in the list.
                    // The player's own entry is last after sorting, so it is dropped here, and the
                    // rank check below drops one more, leaving 99. The dropped entry is still
                    // stored on the profile model.
                    _leaderboardItems.RemoveAt(_leaderboardItems.Count - 1);
                    if (myProfile.Rank == 0)
                    {
                        _leaderboardItems.RemoveAt(0);
                    }
                    else if (myProfile.Rank > 100)
                    {
                        _leaderboardItems.RemoveAt(_leaderboardItems.Count - 1);
                    }
                    
                    _lobbyProfileModel.LeaderboardItemModel = myProfile;
                }
                
                _isLoadedLeaderboard = true;
                onSuccessAction?.Invoke(_leaderboardItems);
            }, errorCode => LogService.Warning(this, LogType.Network,$"Can't get leaderboard(Error:{errorCode.HttpStatusCode})"));
        }

        private int SortLeaderboardComparision(LeaderboardItemModel first, LeaderboardItemModel second)
        {
            // Sorts by ascending rank. List.Sort is unstable, so entries with equal rank may come
            // out in any order.
            return first.Rank.CompareTo(second.Rank);
        }

        private void OnBattleEnd()
        {
            _isLoadedLeaderboard = false;
        }
    }
}
