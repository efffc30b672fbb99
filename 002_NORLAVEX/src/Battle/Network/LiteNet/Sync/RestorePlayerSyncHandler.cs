/*
 * Fans out a battle-restore network message into one CreatePlayerSync per player entry. It uses
 * the same battle message and converter as the battle-await handler, so restored players are built
 * the same way as newly created ones.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Network.LiteNet.Converters;
using BattleRestoreSync = Torderia.Messaging.Protocol.BattleRestoreSync;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public sealed class RestorePlayerSyncHandler : SyncHandler<CreatePlayerSync, BattleRestoreSync>
    {
        private PlayerConverter _playerConverter;

        public RestorePlayerSyncHandler(IMessageSyncNotifier messageSyncNotifier, PlayerConverter playerConverter) : base(messageSyncNotifier)
        {
            _playerConverter = playerConverter;
        }

        public override void Handle(NetPeer netPeer, BattleRestoreSync networkMessage)
        {
            // No entries means no messages; each converted message is sent before the next one is
            // fetched.
            foreach (var ps in networkMessage.Players)
            {
                var res = GetMessage();
                _playerConverter.Convert(ps, ref res);
                Send(res);
            }
        }
    }
}
