/*
 * Periodically resets the stealth effect of units that come close to an active unit. Units are
 * collected from creation signals. After the battle-started message, a check runs once per
 * 0.1-second interval of update time. The active unit is the living player unit or, failing that,
 * the living spectator target. Each other living unit within the active unit's reveal radius has
 * its stealth effect reset through the effect manager. Subclasses can replace the per-check work
 * in OnUpdate and filter targets through CanResetEffect.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Battle.Unit;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Effects
{
    public class StealthDistanceListener : IInitializable, IDisposable
    {
        private const float CHECK_UPDATE_INTERVAL = 0.1f;

        [Inject, UsedImplicitly]
        private NORLAVEX.Core.IUpdateSubscriber _updateSubscriber;

        [Inject, UsedImplicitly]
        private IEffectManager _effectManager;

        [Inject, UsedImplicitly]
        private readonly SignalBus _signalBus;

        /// <summary>
        /// Grows with every created unit and is cleared only on Dispose, so dead units stay listed
        /// and are skipped by the IsAlive checks.
        /// </summary>
        private List<IUnitController> _allUnitControllers;
        
        [Inject]
        private IMessageSubscriber _messageSubscriber;

        private float _updateTime;
        private bool _battleStarted;
        
        public void Initialize()
        {
            _allUnitControllers = new List<IUnitController>();
            _signalBus.Subscribe<UnitCreatedSignal>(OnUnitCreated);
            _messageSubscriber.Subscribe<BattleStartedSync>(OnBattleStarted);
            _updateSubscriber.UpdateEvent += Update;
            
            _updateTime = 0f;
            _battleStarted = false;
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<BattleStartedSync>(OnBattleStarted);
            _signalBus.TryUnsubscribe<UnitCreatedSignal>(OnUnitCreated);
            _updateSubscriber.UpdateEvent -= Update;
            _allUnitControllers.Clear();
        }

        protected virtual void OnUpdate()
        {
            var activeUnitController = GetActiveUnitController();
            CheckDistance(activeUnitController);
        }

        /// <summary>
        /// Always allows the reset here; overrides can exclude targets, as the team listener does
        /// for teammates.
        /// </summary>
        protected virtual bool CanResetEffect(IUnitController unitController, IUnitController detecterUnitController)
        {
            return true;
        }

        protected IUnitController GetActiveUnitController()
        {
            // Find returns the first match in creation order, so with several living player units
            // the earliest created one is used.
            var activeUnitController = _allUnitControllers.Find(u => u.Model.IsPlayer && u.Model.IsAlive);
            if (activeUnitController == null)
            {
                activeUnitController = _allUnitControllers.Find(u => u.Model.IsSpectatorTarget && u.Model.IsAlive);
            }
            return activeUnitController;
        }

        protected void CheckDistance(IUnitController activeUnitController)
        {
            // A dead detector reveals no one, unless it is the spectated unit.
            if (activeUnitController == null ||
                !activeUnitController.Model.IsAlive && !activeUnitController.Model.IsSpectatorTarget)
            {
                return;
            }
            // A spectated active unit also has its own stealth effect reset on every check, and
            // this reset bypasses CanResetEffect.
            if (activeUnitController.Model.IsSpectatorTarget)
            {
                ResetEffect(activeUnitController);
            }
            foreach (var detectedUnitController in _allUnitControllers)
            {
                if (!detectedUnitController.Model.IsAlive || 
                    activeUnitController == detectedUnitController ||
                    !CanResetEffect(detectedUnitController, activeUnitController))
                {
                    continue;
                }

                // For stealth distance 3, detect distance 2 and hide distance 1, the radius is 4,
                // so a target is reset when its squared distance is under 16.
                var distance = activeUnitController.Model.StealthDistance + activeUnitController.Model.DetectDistance - detectedUnitController.Model.HideDistance;
                // Squared distances avoid a square root; a radius of zero or less is skipped first,
                // since -4 squared is also 16.
                if (distance <= 0f)
                {
                    continue;
                }
                if ((activeUnitController.View.Transform.position - detectedUnitController.View.Transform.position).sqrMagnitude < distance * distance)
                {
                    ResetEffect(detectedUnitController);
                }
            }
        }

        private void OnUnitCreated(UnitCreatedSignal unitCreatedSignal)
        {
            _allUnitControllers.Add(unitCreatedSignal.UnitController);
        }

        private void OnBattleStarted(BattleStartedSync message)
        {
            _battleStarted = true;
            
            // The first check runs one full interval after the start message, not immediately.
            _updateTime = CHECK_UPDATE_INTERVAL;
        }

        private void Update(float deltaTime)
        {
            _updateTime -= deltaTime;
            // The countdown is tested before the battle flag, so before the start it keeps going
            // negative until OnBattleStarted sets it back to one interval.
            if (_updateTime > 0f)
            {
                return;
            }
            
            if (!_battleStarted)
            {
                return;
            }

            OnUpdate();
            // Setting the full interval again instead of adding it drops any overshoot: with
            // 0.15-second frames the check runs every frame, and with 0.06-second frames it runs
            // every second frame.
            _updateTime = CHECK_UPDATE_INTERVAL;
        }

        private void ResetEffect(IUnitController unitController)
        {
            _effectManager.ResetEffect(unitController, typeof(StealthEffect));
        }
    }
}
