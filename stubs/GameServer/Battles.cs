// Stand-in for the game's server: the battle instances. One LiteNetLib 2.1.5 listener on 127.0.0.1 serves
// every room; a client connects with the room id as its key and speaks the 003 protocol (Torderia.Messaging).
// A room waits JoinTime for players (the design data's CommonSoloSettings unless an option says otherwise),
// then starts with Bots bots of this stand-in, awaits WaitTime, runs BattleTime and finishes. Rooms and
// battles are polled on one thread, under Server.Sync like the REST handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Design.Model.Enums;
using LiteNetLib;
using LiteNetLibWrapper.Messaging;
using LiteNetLibWrapper.Messaging.Extensions;
using Torderia.Messaging;
using Torderia.Messaging.IO;

namespace GameServer
{
    public sealed class Battles
    {
        private readonly Server _server;
        private readonly EventBasedNetListener _listener = new EventBasedNetListener();
        private readonly NetManager _manager;
        private readonly TinyNetWriter _writer = new TinyNetWriter();
        private readonly TinyNetReader _reader = new TinyNetReader();
        private readonly List<BattleRoom> _rooms = new List<BattleRoom>();
        private readonly List<BattleBot> _bots = new List<BattleBot>();
        private volatile bool _stopped;

        public Battles(Server server)
        {
            _server = server;
            var settings = server.Snapshot.CommonSoloSettings ?? new Design.Model.Entity.Settings.CommonSoloSettings();
            JoinTime = settings.JoinTime;
            WaitTime = settings.WaitTime;
            BattleTime = settings.BattleTime;
            MaxPlayers = Math.Max(settings.MaxPlayers, 2);
            Pool = new NetMessagePool();
            _manager = new NetManager(_listener);
            _listener.ConnectionRequestEvent += OnConnectionRequest;
            _listener.NetworkReceiveEvent += OnReceive;
            _listener.PeerDisconnectedEvent += (peer, info) => (peer.Tag as BattleRoom)?.Disconnected(peer);
        }

        /// <summary>
        /// The UDP port to listen on; 0 takes a free one.
        /// </summary>
        public int ListenPort { get; set; }

        public string Host => "127.0.0.1";
        public int Port => _manager.LocalPort;

        /// <summary>
        /// How long a room gathers players before its battle begins.
        /// </summary>
        public TimeSpan JoinTime { get; set; }

        /// <summary>
        /// How long a begun battle awaits its players before it starts.
        /// </summary>
        public TimeSpan WaitTime { get; set; }

        /// <summary>
        /// How long a battle runs before the zone closes on all but its leader's team.
        /// </summary>
        public TimeSpan BattleTime { get; set; }

        public int MaxPlayers { get; set; }

        /// <summary>
        /// The bots that join each battle beside its players.
        /// </summary>
        public int Bots { get; set; } = 1;

        public IEnumerable<BattleRoom> Rooms => _rooms;

        internal NetMessagePool Pool { get; }

        internal Design.Model.DesignSnapshot Snapshot => _server.Snapshot;

        internal Server Server => _server;

        public void Start()
        {
            _manager.Start(IPAddress.Loopback, IPAddress.IPv6Loopback, ListenPort);
            new Thread(Run) {IsBackground = true, Name = "Battles"}.Start();
        }

        public void Stop()
        {
            _stopped = true;
            lock (_server.Sync)
            {
                _bots.ForEach(bot => bot.Stop());
                _manager.Stop();
            }
        }

        /// <summary>
        /// Puts the account in a room of the mode: the one it plays in, a room still gathering players, or a
        /// new one.
        /// </summary>
        public BattleRoom Enter(Account account, GameMode mode)
        {
            var room = RoomOf(account) ?? _rooms.FirstOrDefault(r => r.Mode == mode && r.Status == BattleRoom.Waiting && r.Players.Count < MaxPlayers);
            if (room == null)
            {
                var map = Snapshot.CommonSoloSettings?.MapConfigs.FirstOrDefault(m => m.MapId.HasValue)?.MapId ?? Snapshot.Maps.First().Id;
                room = new BattleRoom(this, mode, map);
                _rooms.Add(room);
            }

            room.Join(account);
            return room;
        }

        /// <summary>
        /// The room the account plays in, null when none is open or its battle is over for the account.
        /// </summary>
        public BattleRoom RoomOf(Account account)
        {
            return _rooms.LastOrDefault(r => r.Status != BattleRoom.Closed && r.Players.Any(p => p.Account == account && !p.Finished));
        }

        internal void AddBot(BattleRoom room, BattlePlayer player)
        {
            _bots.Add(new BattleBot(this, room.Id, player.CharacterId));
        }

        internal void Send(NetPeer peer, NetMessage message, DeliveryMethod method = DeliveryMethod.ReliableOrdered)
        {
            var bytes = _writer.GetBytes(message);
            peer.Send(bytes.Array, bytes.Offset, bytes.Count, method);
        }

        internal NetMessage Read(NetPacketReader packet)
        {
            _reader.SetBytes(packet.RawData, packet.Position, packet.AvailableBytes);
            var message = _reader.GetMessage(Pool);
            packet.Recycle();
            return message;
        }

        private void Run()
        {
            while (!_stopped)
            {
                lock (_server.Sync)
                {
                    if (_stopped)
                    {
                        return;
                    }

                    _manager.PollEvents();
                    foreach (var room in _rooms.ToList())
                    {
                        room.Update(DateTime.UtcNow);
                    }

                    _bots.ForEach(bot => bot.Update());
                    _bots.RemoveAll(bot => bot.Stopped);
                }

                Thread.Sleep(10);
            }
        }

        private void OnConnectionRequest(ConnectionRequest request)
        {
            string key;
            var room = request.Data.TryGetString(out key) ? _rooms.FirstOrDefault(r => r.Id == key && r.Status == BattleRoom.Started) : null;
            if (room == null)
            {
                request.Reject();
                return;
            }

            request.Accept().Tag = room;
        }

        private void OnReceive(NetPeer peer, NetPacketReader packet, byte channel, DeliveryMethod method)
        {
            var message = Read(packet);
            (peer.Tag as BattleRoom)?.Receive(peer, message);
            Pool.Recycle(message);
        }
    }
}
