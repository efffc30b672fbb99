/*
 * Base class for each unit's kit handler. It listens on the message bus for kit begin, cancel and
 * end syncs, for battle start, and for stealth enter and exit, and it passes the kit syncs for its
 * own player to abstract hooks that subclasses implement. Initialize must run before any message
 * is handled, and Dispose removes every subscription and the timer hook. A kit stored by
 * RestoreActiveKit is held until the battle starts and is then handed to OnRestoreActiveKit.
 * ApplyPostEffect starts a duration timer and an optional particle effect; when the timer elapses,
 * the unit's active kit is cleared and the particles go back to the effect factory.
 */
using Torderia.Messaging.Protocol.Dto;
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Effects;
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Core;
using NORLAVEX.Factory;
using UnityEngine;

namespace NORLAVEX.Battle.Unit.Kits
{
    public abstract class KitApplyBehaviour : IKitApplyBehaviour
    {
        protected IUnitController UnitController { get; }
        protected int PlayerId { get; }
        
        private readonly IEffectManager _effectManager;
        private readonly IMessageSubscriber _messageSubscriber;
        /// <summary>
        /// There is one timer per instance. It is created in the constructor and reused for every
        /// kit; ApplyPostEffect restarts it and Dispose disposes it.
        /// </summary>
        private readonly ITimer _durationTimer;
        private readonly IEffectFactory _effectFactory;
        
        /// <summary>
        /// Holds the kit waiting to be restored. RestoreActiveKit sets it and the next battle start
        /// clears it.
        /// </summary>
        private ActiveKit _activeKit;
        
        /// <summary>
        /// These hold the particle instance and its system for the current post effect. Both are
        /// null when no effect is shown, and the stealth handlers and RemoveParticles check for
        /// that.
        /// </summary>
        private GameObject _particleContainer;
        private ParticleSystem _particleSystem;

        protected KitApplyBehaviour(IUnitController unitController, int playerId,
            IMessageSubscriber messageSubscriber, ITimerFactory timerFactory, IEffectFactory effectFactory, 
            IEffectManager effectManager)
        {
            UnitController = unitController;
            PlayerId = playerId;
            _messageSubscriber = messageSubscriber;
            _durationTimer = timerFactory.Create();
            _effectFactory = effectFactory;
            _effectManager = effectManager;
        }

        protected abstract void OnInitialize();
        protected abstract void OnDispose();

        protected abstract void OnBeginUseKit(UseKitBeginSync useKitBeginSync);
        protected abstract void OnCancelUseKit(UseKitCancelSync useKitCancelSync);
        protected abstract void OnEndUseKit(UseKitEndSync useKitEndSync);
        protected abstract void OnRestoreActiveKit(ActiveKit activeKit);

        public void Initialize()
        {
            _messageSubscriber.Subscribe<UseKitBeginSync>(BeginUseKitHandler);
            _messageSubscriber.Subscribe<UseKitCancelSync>(CancelUseKitHandler);
            _messageSubscriber.Subscribe<UseKitEndSync>(EndUseKitHandler);
            _messageSubscriber.Subscribe<BattleStartedSync>(BattleStartedHandler);
            _messageSubscriber.Subscribe<StealthEnterNotify>(StealthEnterHandler);
            _messageSubscriber.Subscribe<StealthExitNotify>(StealthExitHandler);
            _durationTimer.Elapsed += OnDurationTimerElapsed;

            OnInitialize();
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<UseKitBeginSync>(BeginUseKitHandler);
            _messageSubscriber.Unsubscribe<UseKitCancelSync>(CancelUseKitHandler);
            _messageSubscriber.Unsubscribe<UseKitEndSync>(EndUseKitHandler);
            _messageSubscriber.Unsubscribe<BattleStartedSync>(BattleStartedHandler);
            _messageSubscriber.Unsubscribe<StealthEnterNotify>(StealthEnterHandler);
            _messageSubscriber.Unsubscribe<StealthExitNotify>(StealthExitHandler);
            _durationTimer.Elapsed -= OnDurationTimerElapsed;
            _durationTimer.Dispose();

            OnDispose();
        }

        public void RestoreActiveKit(ActiveKit activeKit)
        {
            // This only stores the kit. The hook runs later from BattleStartedHandler, so a stored
            // kit waits for the next BattleStartedSync.
            _activeKit = activeKit;
        }

        protected virtual void ApplyPostEffect(KitInfo kit, float duration, string assetName)
        {
            // The timer is finished and started again with the new interval, so each call sets the
            // full duration from now.
            _durationTimer.Finish();
            _durationTimer.Interval = duration;
            _durationTimer.Start();

            // A null asset name skips the visual, and only the timer runs.
            if (assetName != null)
            {
                _particleContainer = _effectFactory.GetEffectParticle(assetName);
                // The effect is attached to the unit's container at zero local offset so it
                // follows the unit.
                _particleContainer.transform.SetParent(UnitController.View.TransformContainer);
                _particleContainer.transform.localPosition = Vector3.zero;
                _particleSystem = _particleContainer.GetComponentInChildren<ParticleSystem>(true);

                // If the unit is already in stealth, the effect starts stopped, so it stays hidden
                // until StealthExitHandler plays it.
                if (_effectManager.HasEffect(UnitController, typeof(StealthEffect)))
                {
                    _particleSystem.Stop(true);
                }
                else
                {
                    _particleSystem.Play(true);
                }
            }
        }

        private void StealthEnterHandler(StealthEnterNotify bushEnterNotify)
        {
            if (_particleSystem != null)
            {
                _particleSystem.Stop(true);
            }
        }

        private void StealthExitHandler(StealthExitNotify bushExitNotify)
        {
            if (_particleSystem != null)
            {
                // Advancing the system by two seconds, children included, before playing shows the
                // effect already running instead of starting from its first frame.
                _particleSystem.Simulate(2f, true);
                _particleSystem.Play(true);
            }
        }

        protected virtual void OnDurationTimerElapsed()
        {
            // This is virtual so subclasses can add to the expiry. The base clears the unit's
            // active kit and removes the visual.
            UnitController.Inventory.ActiveKit = null;
            RemoveParticles();
        }

        private void BeginUseKitHandler(UseKitBeginSync useKitBeginSync)
        {
            // Sync messages for other players are ignored here. The cancel and end handlers use
            // the same filter.
            if (useKitBeginSync.PlayerId != PlayerId)
            {
                return;
            }

            OnBeginUseKit(useKitBeginSync);
        }

        private void CancelUseKitHandler(UseKitCancelSync useKitCancelSync)
        {
            if (useKitCancelSync.PlayerId != PlayerId)
            {
                return;
            }

            OnCancelUseKit(useKitCancelSync);
        }

        private void EndUseKitHandler(UseKitEndSync useKitEndSync)
        {
            if (useKitEndSync.PlayerId != PlayerId)
            {
                return;
            }

            OnEndUseKit(useKitEndSync);
        }

        private void BattleStartedHandler(BattleStartedSync battleStartedSync)
        {
            if (_activeKit != null)
            {
                OnRestoreActiveKit(_activeKit);
            }

            // This is cleared on every battle start, so a stored kit is restored at most once.
            _activeKit = null;
        }

        private void RemoveParticles()
        {
            if (_particleContainer == null)
            {
                return;
            }

            // The system is stopped before the container goes back to the factory. Both fields are
            // then set to null, so later stealth events skip it.
            _particleSystem.Stop(true);

            _effectFactory.RemoveEffectParticle(_particleContainer);
            _particleContainer = null;
            _particleSystem = null;
        }
    }
}
