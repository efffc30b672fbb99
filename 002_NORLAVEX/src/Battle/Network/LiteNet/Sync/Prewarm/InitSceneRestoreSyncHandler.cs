/*
 * Reads the scene's RuntimeId from the Objects of a protocol BattleRestoreSync and forwards it as
 * a domain InitSceneRuntimeIdSync, the same domain type the await path produces.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public sealed class InitSceneRestoreSyncHandler : SyncHandler<InitSceneRuntimeIdSync, Torderia.Messaging.Protocol.BattleRestoreSync>
    {
        public InitSceneRestoreSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleRestoreSync networkMessage)
        {
            var message = GetMessage();
            message.SceneRuntimeId = networkMessage.Objects.RuntimeId;
            Send(message);
        }
    }
}
