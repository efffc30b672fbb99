/*
 * Reads the scene's RuntimeId from the Objects of a protocol BattleAwaitSync and forwards it as a
 * domain InitSceneRuntimeIdSync. The restore path does the same through
 * InitSceneRestoreSyncHandler.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public sealed class InitSceneAwaitSyncHandler : SyncHandler<InitSceneRuntimeIdSync, Torderia.Messaging.Protocol.BattleAwaitSync>
    {
        public InitSceneAwaitSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleAwaitSync networkMessage)
        {
            var message = GetMessage();
            message.SceneRuntimeId = networkMessage.Objects.RuntimeId;
            Send(message);
        }
    }
}
