/*
 * Converts a player-killed network message into a PlayerKilledSync whose PlayerKilledModel records
 * the victim, the finishing place and the cause of death. The cause is chosen by ImpactType. A
 * self destroy carries no extra detail, while a kill by a player and an explosion each build an
 * impact object whose killer and weapon fields are filled by FillImpactOfPlayerInfo. Both the
 * victim and the killer are resolved through the one destroyable id mapper.
 */
using LiteNetLib;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public sealed class PlayerKillSyncHandler : SyncHandler<PlayerKilledSync, Torderia.Messaging.Protocol.PlayerKilledSync>
    {
        private readonly IdMapper<IDestroyableController> _destroyableIdMapper;

        public PlayerKillSyncHandler(IMessageSyncNotifier messageSyncNotifier, IdMapper<IDestroyableController> destroyableIdMapper) : base(
            messageSyncNotifier)
        {
            _destroyableIdMapper = destroyableIdMapper;
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.PlayerKilledSync networkMessage)
        {
            PlayerKilledSync msg = GetMessage();
            msg.PlayerId = networkMessage.PlayerId;
            // Place is taken from the network Order field.
            msg.Place = networkMessage.Order;
            var playerKilledModel = new PlayerKilledModel
            {
                ImpactType = networkMessage.ImpactOf.ImpactType
            };
            // SelfDestroy, and any impact type not listed below, leaves ImpactOfDeath unset.
            switch (playerKilledModel.ImpactType)
            {
                case Torderia.Messaging.Protocol.Dto.Enums.ImpactType.SelfDestroy:
                {
                    break;
                }
                case Torderia.Messaging.Protocol.Dto.Enums.ImpactType.DestroyedByPlayer:
                {
                    Torderia.Messaging.Protocol.Dto.ImpactOfPlayer impactOfMessage = networkMessage.ImpactOf.ImpactOfPlayer;
                    var impactOfPlayer = new ImpactOfPlayer();
                    FillImpactOfPlayerInfo(impactOfPlayer, impactOfMessage.PlayerRuntimeId,
                        impactOfMessage.WeaponDesignId, impactOfMessage.WeaponCategory);
                    playerKilledModel.ImpactOfDeath = impactOfPlayer;
                    break;
                }
                case Torderia.Messaging.Protocol.Dto.Enums.ImpactType.Explosion:
                {
                    // An explosion keeps the design id of the exploded object and still records
                    // the player credited with it, since ImpactOfInteractiveObject is accepted
                    // where ImpactOfPlayer is expected.
                    Torderia.Messaging.Protocol.Dto.ImpactOfInteractiveObject impactOfMessage = networkMessage.ImpactOf.ImpactOfInteractiveObject;
                    var impactOfInteractiveObject = new ImpactOfInteractiveObject()
                        { ObjectDesignId = impactOfMessage.ObjectDesignId };
                    FillImpactOfPlayerInfo(impactOfInteractiveObject, impactOfMessage.PlayerRuntimeId,
                        impactOfMessage.WeaponDesignId, impactOfMessage.WeaponCategory);
                    playerKilledModel.ImpactOfDeath = impactOfInteractiveObject;
                    break;
                }
            }
            // The victim is looked up by the same PlayerId written to msg above, after the cause
            // is settled.
            playerKilledModel.Victim = _destroyableIdMapper.GetItem(networkMessage.PlayerId);
            msg.Time = networkMessage.Timestamp;
            msg.PlayerKilledModel = playerKilledModel;
            Send(msg);
        }

        /// <summary>
        /// Shared by both impact branches. It stores whatever the id mapper returns for the killer
        /// and also keeps the raw killer id, so KillerId is set regardless of the lookup result.
        /// </summary>
        private void FillImpactOfPlayerInfo(ImpactOfPlayer impactOfPlayer,
            int killerId,
            int weaponId,
            int weaponCategory)
        {
            impactOfPlayer.Killer = _destroyableIdMapper.GetItem(killerId);
            impactOfPlayer.KillerId = killerId;
            impactOfPlayer.KillerWeaponId = weaponId;
            // The int is cast to the enum without a range check, so an unknown category number is
            // stored as it is.
            impactOfPlayer.WeaponCategory = (Design.Model.Enums.WeaponCategory)weaponCategory;
        }
    }
}
