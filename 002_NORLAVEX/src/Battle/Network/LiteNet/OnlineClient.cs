/*
 * Connects to the battle server once the battle initializes, then relies on Tick each frame to
 * process the client's events and copy its ping and traffic counters into reactive properties.
 * Incoming and outgoing messages go through two mappers that share the one NetClient. The
 * _finished flag, set by a BattleFinishedSync, decides whether a later disconnect is ignored or
 * turned into a disconnect finish sent through the sync notifier. Dispose removes the
 * subscriptions and the handler, then disposes the mappers before the client they use.
 */
using System;
using LiteNetLib;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.LiteNet.Notify;
using NORLAVEX.Battle.Network.Proxy;
using NORLAVEX.Battle.Signals;
using UniRx;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Network.LiteNet
{
    /// <summary>
    /// The client of the battle server: owns the NetClient and both message mappers, connects
    /// when the battle initializes, polls the connection every frame and publishes its ping and
    /// traffic. A connection lost before the battle finished ends it as a disconnect.
    /// </summary>
    public sealed class OnlineClient : IClient, ITickable, IDisposable
    {
        private readonly SignalBus _signalBus;
        private readonly IMessageSyncNotifier _messageSyncNotifier;
        private readonly IMessageSubscriber _messageSubscriber;
        private readonly NetClient _netClient = new NetClient();
        private readonly SyncMessageMapper _syncMessageMapper;
        private readonly NotifyMessageMapper _notifyMessageMapper;
        /// <summary>
        /// Stays false until a BattleFinishedSync is received, and nothing here resets it.
        /// </summary>
        private bool _finished;

        public ReactiveProperty<int> Ping { get; } = new ReactiveProperty<int>();
        public ReactiveProperty<ulong> PacketsSent { get; } = new ReactiveProperty<ulong>();
        public ReactiveProperty<ulong> PacketsReceived { get; } = new ReactiveProperty<ulong>();
        public ReactiveProperty<ulong> BytesSent { get; } = new ReactiveProperty<ulong>();
        public ReactiveProperty<ulong> BytesReceived { get; } = new ReactiveProperty<ulong>();

        /// <summary>
        /// Subscribes at once, as the battle's initializer may announce the battle before other
        /// objects are initialized.
        /// </summary>
        public OnlineClient(SignalBus signalBus, IMessageSyncNotifier messageSyncNotifier, IMessageSubscriber messageSubscriber,
            DestroyableIdMapper destroyableIdMapper)
        {
            _signalBus = signalBus;
            _messageSyncNotifier = messageSyncNotifier;
            _messageSubscriber = messageSubscriber;
            // Both mappers share this client and the destroyable id mapper.
            _syncMessageMapper = new SyncMessageMapper(_netClient, messageSyncNotifier, destroyableIdMapper);
            _notifyMessageMapper = new NotifyMessageMapper(_netClient, messageSubscriber, destroyableIdMapper);
            _netClient.DisconnectEvent += OnDisconnect;
            _messageSubscriber.Subscribe<BattleFinishedSync>(OnBattleFinished);
            _signalBus.Subscribe<InitializeBattleSignal>(OnInitializeBattle);
        }

        public void Tick()
        {
            _netClient.ProcessEvents();
            // Ping is -1 or 0 until connected.
            if (_netClient.Ping > 0)
            {
                // A non-positive reading leaves the last published ping in place.
                Ping.Value = _netClient.Ping;
            }

            // Copied every tick; a UniRx ReactiveProperty notifies only when the value changes.
            PacketsSent.Value = _netClient.PacketsSent;
            PacketsReceived.Value = _netClient.PacketsReceived;
            BytesSent.Value = _netClient.BytesSent;
            BytesReceived.Value = _netClient.BytesReceived;
        }

        public void Dispose()
        {
            // TryUnsubscribe does not throw if the signal subscription is already gone.
            _signalBus.TryUnsubscribe<InitializeBattleSignal>(OnInitializeBattle);
            _messageSubscriber.Unsubscribe<BattleFinishedSync>(OnBattleFinished);
            _netClient.DisconnectEvent -= OnDisconnect;
            // The mappers are disposed before the client they were built on.
            _syncMessageMapper.Dispose();
            _notifyMessageMapper.Dispose();
            _netClient.Dispose();
        }

        private void OnInitializeBattle(InitializeBattleSignal signal)
        {
            var info = signal.BattleInfo;
            // Uses the server address, port, room and character from the battle info.
            _netClient.Connect(info.InstanceUrl, info.InstancePort, info.RoomId, info.CharacterId);
        }

        private void OnBattleFinished(BattleFinishedSync message)
        {
            _finished = true;
        }

        private void OnDisconnect(DisconnectReason reason)
        {
            Debug.Log("Battle connection lost: " + reason);
            // After a BattleFinishedSync the connection loss is expected, so only the log remains.
            if (_finished)
            {
                return;
            }

            var message = _messageSyncNotifier.GetMessage<BattleFinishedSync>();
            // Only Disconnect is set, so the finish model's other values stay at their defaults.
            message.BattleFinishModel = new BattleFinishModel {Disconnect = true};
            _messageSyncNotifier.Send(message);
        }
    }
}
