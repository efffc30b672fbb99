// Stand-in for the game's server: a bot, a player of the stand-in that plays through the same protocol as
// the game. It connects to its room with the room id as key, authorizes with its character id, learns its
// place from the battle's state and, once the battle has started, walks round it, sending its position as a
// player does, until its battle is finished.
using System;
using LiteNetLib;
using LiteNetLibWrapper.Messaging;
using LiteNetLibWrapper.Messaging.Extensions;
using Torderia.Messaging;
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol;
using Torderia.Messaging.Protocol.Base;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace GameServer
{
    public sealed class BattleBot
    {
        private const float StepSeconds = 0.2f;

        private readonly string _characterId;
        private readonly EventBasedNetListener _listener = new EventBasedNetListener();
        private readonly NetManager _manager;
        private readonly NetMessagePool _pool = new NetMessagePool();
        private readonly TinyNetWriter _writer = new TinyNetWriter();
        private readonly TinyNetReader _reader = new TinyNetReader();
        private NetPeer _peer;
        private Vector2 _home;
        private DateTime _startedAt;
        private DateTime _nextStep;
        private bool _running;
        private bool _finished;

        public BattleBot(Battles battles, string roomId, string characterId)
        {
            _characterId = characterId;
            _manager = new NetManager(_listener);
            _listener.PeerConnectedEvent += OnConnected;
            _listener.NetworkReceiveEvent += OnReceive;
            _listener.PeerDisconnectedEvent += (peer, info) => _finished = true;
            _manager.Start();
            _manager.Connect(battles.Host, battles.Port, roomId);
        }

        public bool Stopped { get; private set; }

        public void Update()
        {
            _manager.PollEvents();
            if (_finished)
            {
                Stop();
            }

            var now = DateTime.UtcNow;
            if (!_running || now < _nextStep)
            {
                return;
            }

            _nextStep = now.AddSeconds(StepSeconds);
            var angle = (float) (now - _startedAt).TotalSeconds;
            var position = _home + new Vector2((float) Math.Cos(angle), (float) Math.Sin(angle));
            var update = _pool.GetMessage<UpdatePosition>();
            update.Transform = new Transform(position, angle * (float) (180 / Math.PI));
            update.Velocity = new Vector2((float) -Math.Sin(angle), (float) Math.Cos(angle));
            Send(update, DeliveryMethod.Sequenced);
        }

        public void Stop()
        {
            Stopped = true;
            _running = false;
            _manager.Stop();
        }

        private void OnConnected(NetPeer peer)
        {
            _peer = peer;
            var authorize = _pool.GetMessage<Authorize>();
            authorize.CharacterId = _characterId;
            Send(authorize, DeliveryMethod.ReliableOrdered);
        }

        private void OnReceive(NetPeer peer, NetPacketReader packet, byte channel, DeliveryMethod method)
        {
            _reader.SetBytes(packet.RawData, packet.Position, packet.AvailableBytes);
            var message = _reader.GetMessage(_pool);
            packet.Recycle();
            var state = message as BattleStateSync;
            if (state != null)
            {
                foreach (var player in state.Players)
                {
                    if (player.CharacterId == _characterId)
                    {
                        _home = player.Transform.Position;
                    }
                }
            }
            else if (message is BattleStartedSync)
            {
                _running = true;
                _startedAt = DateTime.UtcNow;
            }
            else if (message is BattleFinishedSync)
            {
                _finished = true;
            }

            _pool.Recycle(message);
        }

        private void Send(NetMessage message, DeliveryMethod method)
        {
            var bytes = _writer.GetBytes(message);
            _peer?.Send(bytes.Array, bytes.Offset, bytes.Count, method);
            _pool.Recycle(message);
        }
    }
}
