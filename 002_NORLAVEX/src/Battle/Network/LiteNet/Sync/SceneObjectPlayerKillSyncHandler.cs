/*
 * Reads the same player-killed network message as PlayerKillSyncHandler but uses only its dropped
 * objects. SceneObjectSpawnConverter turns these into scene objects inside a SceneObjectSpawnSync.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;
using NORLAVEX.Battle.Network.LiteNet.Converters;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public sealed class SceneObjectPlayerKillSyncHandler : SyncHandler<SceneObjectSpawnSync, Torderia.Messaging.Protocol.PlayerKilledSync>
    {
        private readonly SceneObjectSpawnConverter _sceneObjectSpawnConverter;

        public SceneObjectPlayerKillSyncHandler(IMessageSyncNotifier messageSyncNotifier, SceneObjectSpawnConverter sceneObjectSpawnConverter) : base(
            messageSyncNotifier)
        {
            _sceneObjectSpawnConverter = sceneObjectSpawnConverter;
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.PlayerKilledSync networkMessage)
        {
            SceneObjectSpawnSync res =  GetMessage();
            // Victim, killer and time are ignored here, and the message is sent whatever the
            // converter adds, including nothing.
            _sceneObjectSpawnConverter.Convert(networkMessage.DroppedObjects, res.SceneObjects);
            Send(res);
        }
    }
}
