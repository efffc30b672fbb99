/*
 * Watches a room until it starts or fails, then loads the next scene. Initialize asks the service
 * for status at once and then about every second. It also arms a timeout and subscribes to Status:
 * Started loads the battle, and Failed, like the timeout, returns to the lobby. Every exit path
 * and Dispose call Clear, which ends all the timers and subscriptions. WaitTime is read once in
 * Initialize, so it must already be set.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Lobby.Loading.LoadingRules;
using NORLAVEX.Lobby.Services;
using UniRx;
using UnityEngine.SceneManagement;
using Zenject;

namespace NORLAVEX.Lobby.Room
{
    public sealed class RoomStatusChecker : IRoomStatusChecker, IInitializable, IDisposable
    {
        [Inject, UsedImplicitly] private ZenjectSceneLoader _sceneLoader;
        [Inject, UsedImplicitly] private ITorderiaService _torderiaService;
        [Inject, UsedImplicitly] private Profile.ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private IRoomModel _roomModel;
        [Inject, UsedImplicitly] private IBattleInfo _battleInfo;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private CompositeDisposable _disposables;

        public void Initialize()
        {
            _disposables = new CompositeDisposable();
            
            _torderiaService.GetStatus();
            // Repeat resubscribes after each one-second timer fires, which gives a steady poll.
            Observable.Timer(TimeSpan.FromSeconds(1))
                .Repeat()
                .Subscribe(t => _torderiaService.GetStatus())
                .AddTo(_disposables);

            // Example: WaitTime 30 makes the room leave after 40 seconds unless Started or Failed
            // came first.
            Observable.Timer(TimeSpan.FromSeconds(_roomModel.WaitTime.Value + 10))
                .Subscribe(t => OnRoomLeave())
                .AddTo(_disposables);

            _roomModel.Status
                .Where(status => status == RoomStatus.Started)
                .Subscribe((status) => OnInitializeBattle())
                .AddTo(_disposables);

            _roomModel.Status
                .Where(status => status == RoomStatus.Failed)
                .Subscribe((status) => OnRoomLeave())
                .AddTo(_disposables);
        }

        public void Dispose()
        {
            Clear();
        }

        private void OnInitializeBattle()
        {
            _battleInfo.InstanceUrl = _roomModel.InstanceHost.Value;
            _battleInfo.InstancePort = _roomModel.InstancePort.Value;
            _battleInfo.RoomId = _roomModel.Id.Value;
            _battleInfo.CharacterId = _lobbyProfileModel.CharacterId.Value;
            // The map asset scene and "Battle" are loaded together. Map.Value must be non-null
            // here.
            new MultipleLoadRule(_roomModel.Map.Value.AssetName, "Battle").Load(_sceneLoader);
            Clear();
        }

        private void OnRoomLeave()
        {
            // The SingleLoadRule for "Lobby" is bound only into the transition loading installer.
            _sceneLoader.LoadScene("TransitionLoading", LoadSceneMode.Single, container =>
            {
                container.BindInterfacesAndSelfTo<SingleLoadRule>()
                    .FromInstance(new SingleLoadRule("Lobby"))
                    .WhenInjectedInto<Installer.TransitionLoadingInstaller>();
            });

            Clear();
        }

        private void Clear()
        {
            // This can run more than once, from an exit path and later from Dispose. It stops the
            // poll, the timeout and both status subscriptions.
            _disposables.Dispose();
            _disposables.Clear();
        }
    }
}
