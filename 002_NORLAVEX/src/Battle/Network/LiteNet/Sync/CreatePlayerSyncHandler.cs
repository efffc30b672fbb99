/*
 * Fans out a battle-await network message into one CreatePlayerSync per player entry. Each message
 * is filled by PlayerConverter and sent before the next is built.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Network.LiteNet.Converters;
using BattleAwaitSync = Torderia.Messaging.Protocol.BattleAwaitSync;
using NORLAVEX.Battle.Unit;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public sealed class CreatePlayerSyncHandler : SyncHandler<CreatePlayerSync, BattleAwaitSync>
    {
        private readonly PlayerConverter _playerConverter;

        public CreatePlayerSyncHandler(IMessageSyncNotifier messageSyncNotifier, PlayerConverter playerConverter) : base(messageSyncNotifier)
        {
            _playerConverter = playerConverter;
        }

        public override void Handle(NetPeer netPeer, BattleAwaitSync networkMessage)
        {
            // An empty Players list sends nothing.
            foreach (var ps in networkMessage.Players)
            {
                var res = GetMessage();
                // Convert takes the message by ref, so the instance sent is whatever the converter
                // leaves in res, which may differ from the one GetMessage returned.
                _playerConverter.Convert(ps, ref res);
                Send(res);
            }
        }
    }
}
