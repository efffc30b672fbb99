/*
 * Wraps a LiteNetLib client that connects to one server peer, authorizes with a character id and
 * exchanges pooled NetMessage objects. Connect builds and starts the NetManager; ProcessEvents
 * must then be called repeatedly, since polling is what runs the listener callbacks, and it also
 * fills in the peer if Connect did not get one. Incoming packets become pooled messages that go to
 * handlers added through Subscribe, then back to the pool. A disconnect or socket error stops the
 * manager and raises DisconnectEvent.
 */
using System;
using LiteNetLib;
using LiteNetLib.Utils;
using SendOptions = LiteNetLib.DeliveryMethod;
using LiteNetLibWrapper.Messaging;
using LiteNetLibWrapper.Messaging.Extensions;
using Torderia.Messaging;
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet
{
    public class NetClient : IDisposable
    {
        public string RoomId { get; private set; }

        /// <summary>
        /// Replaced by each Connect call and null before the first, which the statistics and
        /// ProcessEvents guard against.
        /// </summary>
        private NetManager _client;
        private TinyNetWriter _writer;
        private TinyNetReader _reader;
        private readonly NetMessageDispatcher _messageDispatcher;
        private readonly NetMessagePool _messagePool;
        private EventBasedNetListener _listener;
        private NetPeer _connection;
        private string _characterId;

        public event Action<DisconnectReason> DisconnectEvent;
        /// <summary>
        /// Ping is -1 and the counters 0 while there is no peer or manager.
        /// </summary>
        public int Ping => _connection?.Ping ?? -1;
        public ulong PacketsSent => (ulong)(_client?.Statistics.PacketsSent ?? 0);
        public ulong PacketsReceived => (ulong)(_client?.Statistics.PacketsReceived ?? 0);
        public ulong BytesSent => (ulong)(_client?.Statistics.BytesSent ?? 0);
        public ulong BytesReceived => (ulong)(_client?.Statistics.BytesReceived ?? 0);

        public NetClient()
        {
            _messageDispatcher = new NetMessageDispatcher();
            _messagePool = new NetMessagePool();
            _reader = new TinyNetReader();
            _writer = new TinyNetWriter();
            _listener = new EventBasedNetListener();
            // Handlers are attached once here and serve every NetManager that Connect creates.
            _listener.NetworkErrorEvent += OnNetworkError;
            _listener.NetworkReceiveEvent += OnNetworkReceiveEvent;
            _listener.PeerDisconnectedEvent += OnPeerDisconnectedEvent;
            _listener.PeerConnectedEvent += OnPeerConnectedEvent;
        }

        private void OnPeerConnectedEvent(NetPeer peer)
        {
            Debug.Log("Peer connected");

            // Authorization goes out as soon as the peer connects, reliably and in order, with the
            // id stored by Connect.
            var request = new Authorize
            {
                CharacterId = _characterId
            };

            Send(request, SendOptions.ReliableOrdered);
        }

        private void OnPeerDisconnectedEvent(NetPeer peer, DisconnectInfo disconnectInfo)
        {
            Debug.Log(
                $"[Client] Peer Disconnect: {disconnectInfo.Reason}/{disconnectInfo.SocketErrorCode} Room id = {RoomId}");
            // The manager is already stopped when DisconnectEvent subscribers run.
            _client.Stop();
            DisconnectEvent?.Invoke(disconnectInfo.Reason);
        }

        private void OnNetworkError(System.Net.IPEndPoint endPoint, System.Net.Sockets.SocketError socketErrorCode)
        {
            Debug.LogError($"[Client] Network error: {socketErrorCode} Room id {RoomId}");
            _client.Stop();
            DisconnectEvent?.Invoke(DisconnectReason.ConnectionFailed);
        }
        
        public void Connect(string ip, int port, string roomId, string characterId)
        {
            _characterId = characterId;
            RoomId = roomId;
            Debug.LogFormat("Connect to room id: {2}, address = {0}:{1}; ", ip, port, roomId);
            // The room id is the connection key; statistics feed the Packets/Bytes properties.
            _client = new NetManager(_listener)
            {
                EnableStatistics = true
            };
            _client.Start();
            _client.Connect(ip, port, roomId);
            // FirstPeer may still be null here; ProcessEvents retries the lookup on each call.
            _connection = _client.FirstPeer;

            _client.UpdateTime = 1;
        }

        private void OnNetworkReceiveEvent(NetPeer peer, NetPacketReader reader, byte channel, DeliveryMethod deliveryMethod)
        {
            // Copies only the unread part of the packet into the shared reader.
            _reader.SetBytes(reader.RawData, reader.Position, reader.AvailableBytes);

            // The message is recycled right after dispatch, so handlers must not keep it once they
            // return.
            var message = _reader.GetMessage(_messagePool);
            _messageDispatcher.Dispatch(peer, message);
            _messagePool.Recycle(message);
            reader.Recycle();
        }

        public void Send(NetMessage message, SendOptions deliveryMethod)
        {
            if (_connection == null)
                return;

            var bytesSegment = _writer.GetBytes(message);
            _connection.Send(bytesSegment.Array, bytesSegment.Offset, bytesSegment.Count, deliveryMethod);
            // The message goes back to the pool once written, so callers must not reuse it; take a
            // fresh one from GetMessageFromPool.
            _messagePool.Recycle(message);
        }

        public void ProcessEvents()
        {
            if (_connection == null)
                _connection = _client?.FirstPeer;

            _client?.PollEvents();
        }

        public void Dispose()
        {
            Debug.Log("[Client]Dispose Net Client");
            _listener.NetworkReceiveEvent -= OnNetworkReceiveEvent;
            _listener.PeerDisconnectedEvent -= OnPeerDisconnectedEvent;
            _listener.PeerConnectedEvent -= OnPeerConnectedEvent;
            // Detaches the receive, connect and disconnect handlers, then stops the manager if
            // Connect ever created one.
            _client?.Stop();
        }

        public TMessage GetMessageFromPool<TMessage>() where TMessage : NetMessage
        {
            return _messagePool.GetMessage<TMessage>();
        }

        /// <summary>
        /// These handlers receive each incoming message of their type from OnNetworkReceiveEvent,
        /// together with the sending peer.
        /// </summary>
        public void Subscribe<TMessage>(Action<NetPeer, TMessage> handler) where TMessage : NetMessage
        {
            _messageDispatcher.Add(handler);
        }

        public void Unsubscribe<TMessage>(Action<NetPeer, TMessage> handler) where TMessage : NetMessage
        {
            _messageDispatcher.Remove(handler);
        }
    }
}
