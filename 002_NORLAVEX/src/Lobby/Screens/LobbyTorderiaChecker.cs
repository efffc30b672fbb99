/*
 * Polls the lobby service for battle status, once on Initialize and then on a three-second timer.
 * Polling continues while the service reports an existing battle. The first tick with no battle
 * disposes the timer, so polling does not restart until Initialize runs again.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Services;
using UniRx;
using Zenject;

namespace NORLAVEX.Lobby.Screens
{
    public sealed class LobbyTorderiaChecker : ILobbyTorderiaChecker, IInitializable, IDisposable
    {
        private const int UpdateTime = 3;
        
        [Inject, UsedImplicitly] private ILobbyService _lobbyService;

        private CompositeDisposable _disposables;

        public void Initialize()
        {
            _disposables = new CompositeDisposable();
            _lobbyService.GetBattleStatus();
            Observable.Timer(TimeSpan.FromSeconds(UpdateTime))
                .Repeat()
                .Subscribe(t => GetBattleStatus()).AddTo(_disposables);
        }
        
        /// <summary>
        /// Each tick either refreshes the status or, when no battle exists, disposes the timer
        /// subscription, stopping every later tick.
        /// </summary>
        private void GetBattleStatus()
        {
            if (_lobbyService.IsBattleExists)
            {
                _lobbyService.GetBattleStatus();
            }
            else
            {
                Clear();
            }
        }

        public void Dispose()
        {
            Clear();
        }

        private void Clear()
        {
            _disposables.Dispose();
        }
    }
}
