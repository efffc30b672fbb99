/*
 * Puts the player into a room for a game mode and keeps the room model in step with the server.
 * Enter can be called directly, or it runs on FindRoomSignal once Initialize has subscribed;
 * Dispose removes that subscription. Outside the tutorial, enter and status responses both rebuild
 * the room model from the returned room and the design snapshot. Failures fire FindRoomFailSignal
 * or set the room status to Failed.
 */
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Room;
using Zenject;
using Design.Model.Enums;
using NORLAVEX.Lobby.Signals.Room;
using NORLAVEX.DesignModel;
using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Lobby.Profile;
using System.Linq;

namespace NORLAVEX.Lobby.Services
{
    public sealed class TorderiaService : ITorderiaService, IInitializable, System.IDisposable
    {
        [Inject, UsedImplicitly] private ITorderiaProxy _torderiaProxy;
        [Inject, UsedImplicitly] private IRoomModel _roomModel;
        [Inject, UsedImplicitly] private DesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private SignalBus _signalBus;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private IBattleInfo _battleInfo;

        /// <summary>
        /// True while a request started by the parameterless GetStatus is pending; cleared on a
        /// success with a room or on failure.
        /// </summary>
        private bool _statusTask;

        public void Initialize()
        {
            _statusTask = false;
            _signalBus.Subscribe<FindRoomSignal>(OnEnter);
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<FindRoomSignal>(OnEnter);
        }

        public void Enter(GameMode gameMode)
        {
            // Reset before either path, so a tutorial entry or a failed request leaves no data
            // from an earlier room.
            _roomModel.Clear();
            _roomModel.GameMode = gameMode;

            // A new player's first battle is the battle tutorial, played offline beside the first
            // map.
            if (!_lobbyProfileModel.TutorialCompleted)
            {
                _roomModel.Map.Value = _designSnapshot.Maps.First();
                _battleInfo.CharacterId = _lobbyProfileModel.CharacterId.Value;
                _signalBus.Fire<TutorialEnterSignal>();
                return;
            }

            _torderiaProxy.Enter(gameMode, OnEnterSuccess, OnEnterFail);
        }

        public void GetStatus()
        {
            // Drops the call while an earlier request is still pending, so repeated polling keeps
            // at most one such request in flight.
            if (_statusTask)
            {
                return;
            }

            _torderiaProxy.GetStatus(OnGetStatusSuccess, OnGetStatusFail);
            _statusTask = true;
        }

        public void GetStatus(System.Action<TorderiaStatusResponse> onSuccess)
        {
            // This overload neither checks nor sets the pending flag, and the caller's callback
            // runs before the room model is updated, even when the response has no room.
            _torderiaProxy.GetStatus(response => 
            { 
                onSuccess(response);
                OnGetStatusSuccess(response);
            }, OnGetStatusFail);
        }
        
        private void OnEnter(FindRoomSignal findRoomSignal)
        {
            Enter(findRoomSignal.GameMode);
        }

        private void OnEnterSuccess(TorderiaEnterResponse response)
        {
            LogService.Log(this, "Enter room success.");
            _roomModel.InitializeRoomModel(response.Room, _designSnapshot);
            _signalBus.Fire<RoomEnterSignal>();
        }

        private void OnEnterFail()
        {
            LogService.Log(this, "Enter room fail.");
            _signalBus.Fire<FindRoomFailSignal>();
        }
        
        private void OnGetStatusSuccess(TorderiaStatusResponse response)
        {
            LogService.Log(this, "Get room status success.");
            // A response without a room is handled exactly like a failed request.
            if (response.Room == null)
            {
                OnGetStatusFail();
                return;
            }
            _roomModel.InitializeRoomModel(response.Room, _designSnapshot);
            _statusTask = false;
        }

        private void OnGetStatusFail()
        {
            LogService.Log(this, "Get room status fail.");
            // Forcing the notification lets observers react even when the status already was
            // Failed.
            _roomModel.Status.SetValueAndForceNotify(RoomStatus.Failed);
            _statusTask = false;
        }
    }
}
