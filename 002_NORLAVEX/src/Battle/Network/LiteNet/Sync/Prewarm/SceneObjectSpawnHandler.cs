/*
 * Fills a domain SceneObjectSpawnSync from the Objects of a protocol BattleAwaitSync using the
 * injected SceneObjectSpawnConverter, then forwards it. The restore path uses the same domain type
 * through SceneObjectRestoreHandler.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public class SceneObjectSpawnHandler : SyncHandler<SceneObjectSpawnSync, Torderia.Messaging.Protocol.BattleAwaitSync>
    {
        private readonly Converters.SceneObjectSpawnConverter _sceneObjectSpawnConverter;
        
        public SceneObjectSpawnHandler(IMessageSyncNotifier messageSyncNotifier, Converters.SceneObjectSpawnConverter sceneObjectSpawnConverter) : base(messageSyncNotifier)
        {
            _sceneObjectSpawnConverter = sceneObjectSpawnConverter;
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleAwaitSync networkMessage)
        {
            var message = GetMessage();
            // The converter writes into message.SceneObjects rather than returning a new
            // collection.
            _sceneObjectSpawnConverter.Convert(networkMessage.Objects, message.SceneObjects);
            Send(message);
        }
    }
}
