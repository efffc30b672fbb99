/*
 * Turns a remote unit's kit-use syncs, delivered by the base KitApplyBehaviour through these
 * hooks, into view calls and effects. Begin starts the view's apply animation; cancel and end stop
 * it. End also removes the used kit from its kit slot and activates it. Activate looks up the kit
 * design, records the kit as the inventory's active kit and hands the duration to ApplyPostEffect.
 * Restoring an already active kit passes its remaining lifetime instead.
 */
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Effects;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.Unit.Kits
{
    /// <summary>
    /// Shows the kit use of a remote unit from the synced messages: the apply animation between
    /// begin and end or cancel, then the kit's effect for its duration.
    /// </summary>
    public class NetworkKitApplyBehaviour : KitApplyBehaviour
    {
        private readonly IDesignSnapshot _designSnapshot;

        public NetworkKitApplyBehaviour(IUnitController unitController, int playerId, IMessageSubscriber messageSubscriber,
            IEffectManager effectManager, IEffectFactory effectFactory, ITimerFactory timerFactory, IDesignSnapshot designSnapshot)
            : base(unitController, playerId, messageSubscriber, timerFactory, effectFactory, effectManager)
        {
            _designSnapshot = designSnapshot;
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnDispose()
        {
        }

        protected override void OnBeginUseKit(UseKitBeginSync useKitBeginSync)
        {
            UnitController.View.BeginApplyKit();
        }

        protected override void OnCancelUseKit(UseKitCancelSync useKitCancelSync)
        {
            UnitController.View.EndApplyKit();
        }

        protected override void OnEndUseKit(UseKitEndSync useKitEndSync)
        {
            UnitController.View.EndApplyKit();
            // The kit is matched by runtime id in the slot for the synced kit type. When the kit
            // is not there, nothing is removed or activated.
            var kit = UnitController.Inventory.GetKitSlot(useKitEndSync.Type).Get(k => k.RuntimeId == useKitEndSync.RuntimeId);
            if (kit != null)
            {
                UnitController.Inventory.GetKitSlot(useKitEndSync.Type).Remove(kit);
                // -1 tells Activate to use the design's full duration.
                Activate(kit.DesignId, useKitEndSync.Type, -1f);
            }
        }

        protected override void OnRestoreActiveKit(ActiveKit activeKit)
        {
            // A restored kit keeps only the time it has left, so 12.5 remaining seconds become a
            // duration of 12.5 rather than the design duration.
            Activate(activeKit.DesignId, activeKit.Type, (float)activeKit.Lifetime.TotalSeconds);
        }

        /// <summary>
        /// A negative duration takes the kit's full design duration.
        /// </summary>
        private void Activate(int designId, KitType type, float duration)
        {
            var design = KitDesign.Find(_designSnapshot, type, designId);
            // With no design for this type and id, the active kit stays as it was and no effect is
            // applied.
            if (design == null)
            {
                return;
            }

            var kitInfo = new KitInfo(designId, type);
            UnitController.Inventory.ActiveKit = kitInfo;
            ApplyPostEffect(kitInfo, duration < 0f ? design.DurationTime : duration, design.AssetNameFx);
        }
    }
}
