/*
 * Turns each interactive object in a protocol BattleStateSync into its own domain
 * InteractiveSpawnSync. Each message carries a Unity-space position and rotation, the design and
 * runtime ids, and the current health.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using Torderia.Messaging.Protocol.Base;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;
using UnityEngine;
using GameObject = Torderia.Messaging.Protocol.Dto.Base.GameObject;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public class InteractiveSpawnHandler : SyncHandler<InteractiveSpawnSync, BattleStateSync>
    {
        public InteractiveSpawnHandler(IMessageSyncNotifier messageSyncNotifier, Converters.SceneObjectSpawnConverter sceneObjectSpawnConverter) : base(messageSyncNotifier)
        { }

        public override void Handle(NetPeer netPeer, BattleStateSync networkMessage)
        {
            // Each object gets a fresh message from GetMessage and its own Send. An empty
            // InteractiveObjects list sends nothing.
            foreach (var interactiveObject in networkMessage.InteractiveObjects)
            {
                var message = GetMessage();
                // The protocol's 2D position lies on the ground plane: X maps to x, Y maps to z,
                // and height is fixed at 0. For example, (10, 25) becomes (10, 0, 25).
                message.Position = new Vector3(interactiveObject.Transform.Position.X, 0, interactiveObject.Transform.Position.Y);
                // The single Rotation value becomes a turn about the vertical y axis, so 90
                // becomes (0, 90, 0).
                message.Rotation = new Vector3(0, interactiveObject.Transform.Rotation, 0);
                message.DesignId = interactiveObject.DesignId;
                message.RuntimeId = interactiveObject.RuntimeId;
                message.CurrentHealth = interactiveObject.CurrentHealth;
                Send(message);
            }
        }
    }
}
