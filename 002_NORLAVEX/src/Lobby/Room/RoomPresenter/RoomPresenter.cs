/*
 * Tracks a room's progress from server sync messages. Each CreatePlayerSync raises a player
 * counter. BattleLoadedSync turns the server's waiting time into a local start time and starts the
 * countdown. BattleStartedSync closes the window. SetState leaves exactly one of the three panels
 * visible, and Update redraws the countdown only while in the BattleStartsIn state. The map
 * selector is wired only when the room model already holds a map at init. A picked spot moves the
 * pointer and sends a SelectPositionNotify message.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using TMPro;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Room.RoomPresenter
{
    /// <summary>
    /// The room screen shown while a solo battle gathers its players: how many have joined out of
    /// the room's count, then the countdown to the start the server announced; meanwhile a tap on
    /// the map chooses where the player lands, marked by the pointer and sent to the server. It
    /// closes when the battle starts.
    /// </summary>
    public class RoomPresenter : WindowPresenter
    {
        [Inject, UsedImplicitly] private readonly IRoomModel _roomModel;
        [Inject, UsedImplicitly] private readonly IMessageSubscriber _messageSubscriber;
        [Inject, UsedImplicitly] private readonly IMessageNotifier _messageNotifier;
        [Inject, UsedImplicitly] private readonly MapsFactory _mapsFactory;
        [Inject, UsedImplicitly] private readonly ViewManager _viewManager;

        private Transform _waitingForPlayers;
        private Transform _allPlayersConnected;
        private Transform _battleStartsIn;
        private TextMeshProUGUI _playersText;
        private TextMeshProUGUI _timerText;
        private MapSpawnPointSelector _spawnPointSelector;
        private Transform _spawnPointer;

        /// <summary>
        /// Counts the CreatePlayerSync messages received since init, starting from zero; it is
        /// never decreased here.
        /// </summary>
        private int _players;
        /// <summary>
        /// Holds the Time.time at which the battle starts; it stays -1 until BattleLoadedSync
        /// arrives and is read only in the BattleStartsIn state, so the sentinel never reaches the
        /// timer text.
        /// </summary>
        private float _startTime = -1f;

        public RoomState State { get; private set; }

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("WaitingForPlayers", out _waitingForPlayers);
            BindComponent("AllPlayersConnected", out _allPlayersConnected);
            BindComponent("BattleStartsIn", out _battleStartsIn);
            BindComponent("Players", out _playersText);
            BindComponent("BattleStartsIn/Timer", out _timerText);
            BindComponent("Map", out _spawnPointSelector);
            BindComponent("Map/SpawnPointer", out _spawnPointer);
        }

        protected override void OnInit()
        {
            base.OnInit();
            _messageSubscriber.Subscribe<CreatePlayerSync>(OnCreatePlayer);
            _messageSubscriber.Subscribe<BattleLoadedSync>(OnBattleLoaded);
            _messageSubscriber.Subscribe<BattleStartedSync>(OnBattleStarted);
            // Setting the state explicitly hides the other two panels, whatever their active flags
            // were in the scene.
            SetState(RoomState.WaitingForPlayers);
            ShowPlayers();
            // Without a map at this moment the selector is never initialized or subscribed, so no
            // spawn point can be picked in this window.
            if (_roomModel.Map.Value != null)
            {
                _spawnPointSelector.Initialize(_roomModel, _viewManager, _mapsFactory.CreateMap(_roomModel.Map.Value.AssetName));
                _spawnPointSelector.OnSelectPosition += OnSelectPosition;
            }
        }

        protected override void OnDestroy()
        {
            _messageSubscriber.Unsubscribe<CreatePlayerSync>(OnCreatePlayer);
            _messageSubscriber.Unsubscribe<BattleLoadedSync>(OnBattleLoaded);
            _messageSubscriber.Unsubscribe<BattleStartedSync>(OnBattleStarted);
            // Removing a handler that was never added has no effect on a C# event, so this also
            // holds when no map was set at init.
            _spawnPointSelector.OnSelectPosition -= OnSelectPosition;
            base.OnDestroy();
        }

        protected override void Update()
        {
            base.Update();
            if (State == RoomState.BattleStartsIn)
            {
                // Rounds the remaining seconds up and clamps at zero: with _startTime 10.0 and
                // Time.time 7.2, the 2.8 seconds left show "3", and once past the start it shows
                // "0".
                _timerText.text = Mathf.CeilToInt(Mathf.Max(0f, _startTime - Time.time)).ToString();
            }
        }

        private void OnCreatePlayer(CreatePlayerSync message)
        {
            _players++;
            ShowPlayers();
            // The check moves forward only from WaitingForPlayers, so a CreatePlayerSync arriving
            // after the countdown began updates the count but does not pull the panels back.
            if (State == RoomState.WaitingForPlayers && _players >= _roomModel.PlayerCount.Value)
            {
                SetState(RoomState.AllPlayersConnected);
            }
        }

        private void OnBattleLoaded(BattleLoadedSync message)
        {
            // WaitingTime is treated as seconds added to the local clock at the moment the message
            // is handled.
            _startTime = Time.time + message.WaitingTime;
            SetState(RoomState.BattleStartsIn);
        }

        private void OnBattleStarted(BattleStartedSync message)
        {
            Close();
        }

        private void OnSelectPosition(Vector2 localPosition)
        {
            _spawnPointer.localPosition = localPosition;
            _spawnPointer.gameObject.SetActive(true);
            var message = _messageNotifier.GetMessage<SelectPositionNotify>();
            // The value sent is the room model's SpawnPoint, not the local pointer position
            // received here.
            message.Position = _roomModel.SpawnPoint.Value;
            _messageNotifier.Send(message);
        }

        private void ShowPlayers()
        {
            // The total never shows below the joined count: 3 joined of 10 gives "3/10", and 5
            // joined of 4 gives "5/5".
            _playersText.text = _players + "/" + Mathf.Max(_players, _roomModel.PlayerCount.Value);
        }

        private void SetState(RoomState state)
        {
            State = state;
            _waitingForPlayers.gameObject.SetActive(state == RoomState.WaitingForPlayers);
            _allPlayersConnected.gameObject.SetActive(state == RoomState.AllPlayersConnected);
            _battleStartsIn.gameObject.SetActive(state == RoomState.BattleStartsIn);
        }
    }
}
