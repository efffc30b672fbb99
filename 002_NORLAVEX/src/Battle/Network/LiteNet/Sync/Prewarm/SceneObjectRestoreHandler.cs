/*
 * Fills a domain SceneObjectSpawnSync from the Objects of a protocol BattleRestoreSync using the
 * injected SceneObjectSpawnConverter, then forwards it. SceneObjectSpawnHandler does the same for
 * the await message.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public class SceneObjectRestoreHandler : SyncHandler<SceneObjectSpawnSync, Torderia.Messaging.Protocol.BattleRestoreSync>
    {
        private readonly Converters.SceneObjectSpawnConverter _sceneObjectSpawnConverter;
        
        public SceneObjectRestoreHandler(IMessageSyncNotifier messageSyncNotifier,Converters.SceneObjectSpawnConverter sceneObjectSpawnConverter) : base(messageSyncNotifier)
        {
            _sceneObjectSpawnConverter = sceneObjectSpawnConverter;
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleRestoreSync networkMessage)
        {
            var message = GetMessage();
            // The converter writes into message.SceneObjects rather than returning a new
            // collection.
            _sceneObjectSpawnConverter.Convert(networkMessage.Objects, message.SceneObjects);
            Send(message);
        }
    }
}
