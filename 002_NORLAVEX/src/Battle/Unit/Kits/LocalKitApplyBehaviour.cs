/*
 * Input and server messages split the work: the control strategy's kit events only send begin or
 * cancel requests, and every state change waits for the matching sync callback from the base
 * class. A begin sync starts the slowdown, the applying pose and the activation timer. When the
 * timer elapses, an end request goes out. The end sync, like a cancel sync, first undoes the
 * applying state through StopApplying, and only the end sync then consumes the kit and activates
 * it. `_applyingKit` is the shared state that links these steps.
 */
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Attributes;
using NORLAVEX.Battle.Effects;
using NORLAVEX.Battle.Effects.Domain;
using Kit = NORLAVEX.Battle.Inventory.Kit;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Core;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.Unit.Kits
{
    /// <summary>
    /// Kit use of the local player: a kit button asks the server to begin using the top kit of
    /// that type, or to cancel the kit being applied; once begun the unit applies it for the kit's
    /// activation time, slowed by the kit's slowdown, then asks the server to end it. The server's
    /// end takes the kit out of the inventory, makes it the active kit for its duration and
    /// recalculates the attributes.
    /// </summary>
    public class LocalKitApplyBehaviour : KitApplyBehaviour
    {
        private readonly IMessageNotifier _messageNotifier;
        private readonly IAttributesUpdater _attributesUpdater;
        private readonly IDesignSnapshot _designSnapshot;
        private readonly IEffectManager _effectManager;
        /// <summary>
        /// A single timer serves every application; OnBeginUseKit resets its Interval each time.
        /// </summary>
        private readonly ITimer _activationTimer;

        /// <summary>
        /// Set only by a begin sync and cleared by StopApplying. While it is set, a kit button
        /// sends a cancel instead of a begin, and a timer elapse sends the end request.
        /// </summary>
        private Kit _applyingKit;
        /// <summary>
        /// Kept so the exact instance applied at begin can be removed again.
        /// </summary>
        private MoveEffect _slowdownEffect;

        public LocalKitApplyBehaviour(IUnitController unitController, int playerId, IMessageSubscriber messageSubscriber,
            IEffectManager effectManager, IEffectFactory effectFactory, IMessageNotifier messageNotifier,
            IAttributesUpdater attributesUpdater, ITimerFactory timerFactory, IDesignSnapshot designSnapshot)
            : base(unitController, playerId, messageSubscriber, timerFactory, effectFactory, effectManager)
        {
            _messageNotifier = messageNotifier;
            _attributesUpdater = attributesUpdater;
            _designSnapshot = designSnapshot;
            _effectManager = effectManager;
            // Created here but subscribed only in OnInitialize; OnDispose unsubscribes it and
            // disposes it.
            _activationTimer = timerFactory.Create();
        }

        protected override void OnInitialize()
        {
            _activationTimer.Elapsed += OnActivationTimerElapsed;
            // A unit without a control strategy gets no kit input. The same check in OnDispose
            // keeps the unsubscribe matched to the subscribe.
            if (UnitController.ControlStrategy != null)
            {
                UnitController.ControlStrategy.UseMedicalKitEvent += OnUseMedicalKit;
                UnitController.ControlStrategy.UseSteamKitEvent += OnUseSteamKit;
            }
        }

        protected override void OnDispose()
        {
            _activationTimer.Elapsed -= OnActivationTimerElapsed;
            _activationTimer.Dispose();
            if (UnitController.ControlStrategy != null)
            {
                UnitController.ControlStrategy.UseMedicalKitEvent -= OnUseMedicalKit;
                UnitController.ControlStrategy.UseSteamKitEvent -= OnUseSteamKit;
            }
        }

        protected override void OnBeginUseKit(UseKitBeginSync useKitBeginSync)
        {
            // The kit is found by runtime id in the slot of the synced type. If either the kit or
            // its design is missing, nothing changes: no pose, no slowdown and no timer.
            var kit = UnitController.Inventory.GetKitSlot(useKitBeginSync.Type).Get(k => k.RuntimeId == useKitBeginSync.RuntimeId);
            var design = kit == null ? null : KitDesign.Find(_designSnapshot, kit.Type, kit.DesignId);
            if (design == null)
            {
                return;
            }

            _applyingKit = kit;
            UnitController.View.BeginApplyKit();
            _slowdownEffect = new MoveEffect(design.Slowdown);
            _effectManager.ApplyEffect(UnitController, _slowdownEffect);
            // ActivationTime is in seconds, taken from the design's TimeSpan; for example, a 2.5 s
            // activation sets Interval to 2.5.
            _activationTimer.Interval = design.ActivationTime;
            _activationTimer.Start();
        }

        protected override void OnCancelUseKit(UseKitCancelSync useKitCancelSync)
        {
            StopApplying();
        }

        protected override void OnEndUseKit(UseKitEndSync useKitEndSync)
        {
            // Runs before the inventory lookup, so the slowdown and pose end even when the kit is
            // no longer in its slot.
            StopApplying();

            var slot = UnitController.Inventory.GetKitSlot(useKitEndSync.Type);
            var kit = slot.Get(k => k.RuntimeId == useKitEndSync.RuntimeId);
            if (kit == null)
            {
                return;
            }

            // The kit leaves the inventory only here, after the server confirms the end. The -1
            // makes Activate use the full design duration.
            slot.Remove(kit);
            Activate(kit.DesignId, kit.Type, -1f);
        }

        protected override void OnRestoreActiveKit(ActiveKit activeKit)
        {
            Activate(activeKit.DesignId, activeKit.Type, (float)activeKit.Lifetime.TotalSeconds);
        }

        protected override void OnDurationTimerElapsed()
        {
            // Attributes are recalculated only after the base class has handled the expiry.
            base.OnDurationTimerElapsed();
            _attributesUpdater.RecalculateAttributes(UnitController, PlayerId);
        }

        private void OnUseMedicalKit()
        {
            RequestUseKit(KitType.Medical);
        }

        private void OnUseSteamKit()
        {
            RequestUseKit(KitType.Steam);
        }

        /// <summary>
        /// A kit button tapped while a kit is being applied asks the server to cancel it; ignored
        /// when the unit holds no kit of that type.
        /// </summary>
        private void RequestUseKit(KitType type)
        {
            if (_applyingKit != null)
            {
                // The cancel carries the applying kit's own type, so either kit button cancels
                // whatever kit is being applied.
                var cancel = _messageNotifier.GetMessage<UseKitCancelNotify>();
                cancel.RuntimeId = _applyingKit.RuntimeId;
                cancel.Type = _applyingKit.Type;
                _messageNotifier.Send(cancel);
                return;
            }

            // Peek reads the top kit without removing it; removal waits for the end sync.
            var kit = UnitController.Inventory.GetKitSlot(type).Peek();
            if (kit == null)
            {
                return;
            }

            var message = _messageNotifier.GetMessage<UseKitBeginNotify>();
            message.RuntimeId = kit.RuntimeId;
            message.Type = type;
            _messageNotifier.Send(message);
        }

        private void OnActivationTimerElapsed()
        {
            // An elapse that arrives after StopApplying cleared the kit sends nothing.
            if (_applyingKit == null)
            {
                return;
            }

            var message = _messageNotifier.GetMessage<UseKitEndNotify>();
            message.RuntimeId = _applyingKit.RuntimeId;
            message.Type = _applyingKit.Type;
            _messageNotifier.Send(message);
        }

        private void StopApplying()
        {
            // Each step is guarded, so a cancel or end sync with nothing applying only stops the
            // idle timer.
            _activationTimer.Stop();
            if (_slowdownEffect != null)
            {
                _effectManager.RemoveEffect(UnitController, _slowdownEffect);
                _slowdownEffect = null;
            }

            if (_applyingKit != null)
            {
                UnitController.View.EndApplyKit();
                _applyingKit = null;
            }
        }

        /// <summary>
        /// A negative duration takes the kit's full design duration.
        /// </summary>
        private void Activate(int designId, KitType type, float duration)
        {
            var design = KitDesign.Find(_designSnapshot, type, designId);
            // With no design, neither ActiveKit nor the attributes change.
            if (design == null)
            {
                return;
            }

            var kitInfo = new KitInfo(designId, type);
            UnitController.Inventory.ActiveKit = kitInfo;
            // For example, a -1 with a 30 s design duration gives 30 s, while a restored lifetime
            // of 12 s gives 12 s.
            ApplyPostEffect(kitInfo, duration < 0f ? design.DurationTime : duration, design.AssetNameFx);
            _attributesUpdater.RecalculateAttributes(UnitController, PlayerId);
        }
    }
}
