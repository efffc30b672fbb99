/*
 * Keeps lobby state in step with the server's battle status, handles reconnect requests, and loads
 * character outfits once per authentication with automatic retries. GetBattleStatus records the
 * active room's mode in the lobby model and initializes the room model. It clears the modes
 * instead when there is no room or the call fails. GetOutfits caches success in a flag that
 * PlayerAuthenticatedSignal resets. Initialize creates the disposable container that Dispose
 * clears, so calling Dispose before Initialize dereferences null.
 */
using System;
using NORLAVEX.DesignModel;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Room;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Screens.Domain;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Signals.Room;
using UniRx;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public sealed class LobbyService : ILobbyService, IInitializable, IDisposable
    {
        /// <summary>
        /// Delay in seconds before a failed outfit load is retried.
        /// </summary>
        private const int RepeatLoadTime = 5;

        /// <summary>
        /// Holds only the latest GetOutfits callback. A second call before the first finishes
        /// replaces it and starts another request.
        /// </summary>
        private Action _onLoadSuccessAction;

        public bool IsBattleExists => _lobbyModel.ExistModes.Count != 0;

        [Inject, UsedImplicitly]
        private ITorderiaProxy _torderiaProxy;

        [Inject, UsedImplicitly]
        private IRoomModel _roomModel;

        [Inject, UsedImplicitly]
        private ILobbyModel _lobbyModel;

        [Inject, UsedImplicitly]
        private ICharacterService _characterService;

        [Inject, UsedImplicitly]
        private DesignSnapshot _designSnapshot;

        [Inject, UsedImplicitly]
        private SignalBus _signalBus;

        private bool _isOutfitsLoaded;
        private CompositeDisposable _disposables;

        public void Initialize()
        {
            _disposables = new CompositeDisposable();
            _signalBus.Subscribe<ReconnectSignal>(Reconnect);
            _signalBus.Subscribe<PlayerAuthenticatedSignal>(AuthenticateListener);
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<ReconnectSignal>(Reconnect);
            _signalBus.TryUnsubscribe<PlayerAuthenticatedSignal>(AuthenticateListener);
            // Clearing disposes any pending retry timer, which ends the retry loop.
            _disposables.Clear();
        }

        public void GetBattleStatus()
        {
            _torderiaProxy.GetStatus(OnGetBattleStatusSuccess, OnGetBattleStatusFail);
        }

        public void GetOutfits(Action onSuccess)
        {
            if (_isOutfitsLoaded)
            {
                onSuccess();
                return;
            }

            _onLoadSuccessAction = onSuccess;
            _characterService.GetOutfits(OnGetOutfitsSuccess, OnGetOutfitsFail);
        }

        private void Reconnect()
        {
            _torderiaProxy.GetStatus(response =>
            {
                if (response.Room != null)
                {
                    // The flag is set before RoomEnterSignal fires, so handlers of that signal
                    // already see it.
                    _roomModel.Reconnect.Value = true;
                    _signalBus.Fire<RoomEnterSignal>();
                }
                else
                {
                    _signalBus.Fire<ReconnectFailSignal>();
                }
            }, () => _signalBus.Fire<ReconnectFailSignal>());
        }

        private void OnGetBattleStatusSuccess(TorderiaStatusResponse response)
        {
            if (response.Room != null)
            {
                // A mode is added only once. Modes from earlier statuses are kept until a status
                // without a room, or a failed call, clears them all.
                if (!_lobbyModel.ExistModes.Contains(response.Room.Mode))
                {
                    _lobbyModel.ExistModes.Add(response.Room.Mode);
                }
                _roomModel.InitializeRoomModel(response.Room, _designSnapshot);
                
            }
            else
            {
                _lobbyModel.ExistModes.Clear();
            }
        }

        private void OnGetBattleStatusFail()
        {
            _lobbyModel.ExistModes.Clear();
        }

        private void OnGetOutfitsSuccess()
        {
            _isOutfitsLoaded = true;
            _onLoadSuccessAction?.Invoke();
        }

        private void OnGetOutfitsFail()
        {
            // Each failure schedules another attempt after RepeatLoadTime seconds, with no retry
            // limit, until a load succeeds or Dispose runs.
            Observable
                .Timer(TimeSpan.FromSeconds(RepeatLoadTime))
                .Subscribe(t => _characterService.GetOutfits(OnGetOutfitsSuccess, OnGetOutfitsFail))
                .AddTo(_disposables);
        }

        private void AuthenticateListener()
        {
            // Forces the next GetOutfits call to reload instead of answering from the flag.
            _isOutfitsLoaded = false;
        }
    }
}
