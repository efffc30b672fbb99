/*
 * Spawns floating damage numbers for one destroyable object, taking views from an injected pool
 * and parenting them under itself. Init subscribes to the model's damage, danger-zone and death
 * events, and only hits that involve the local player or the spectated unit are shown. Views come
 * back through Despawn, which returns them to the pool and drops them from the list that caps how
 * many are visible.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Pool;
using UnityEngine;
using Zenject;
using Random = UnityEngine.Random;

namespace NORLAVEX.UI.Game
{
    public class DamagePointsComponent : MonoBehaviour
    {
        private const int MaxCount = 20;
        private const float RemoveTime = 0.2f;
        private const float EnhancedFactorShow = 0.2f;

        [Inject]
        [UsedImplicitly]
        private DamagePointsPool _damagePointsPool;

        private IDestroyableController _destroyableController;
        private IUnitController _unitController;
        private List<DamagePointsView> _damagePoints;
        private float _currentRemoveTime;
        private float _damage;

        public void Init(IDestroyableController destroyableController)
        {
            _damagePoints = new List<DamagePointsView>();
            _destroyableController = destroyableController;
            // This is null when the destroyable is not a unit, and the spectator checks below test
            // for that before reading the unit model.
            _unitController = destroyableController as IUnitController;
            _destroyableController.DestroyableModel.TakingDamageEvent += OnTakingDamage;
            _destroyableController.DestroyableModel.TakingDangerZoneDamageEvent += OnTakingDangerZoneDamage;
            _destroyableController.DestroyableModel.DieEvent += DestroyableModelOnDieEvent;
        }

        public void Despawn(DamagePointsView damePointsView)
        {
            _damagePointsPool.Despawn(damePointsView);
            _damagePoints.Remove(damePointsView);
        }

        private void OnTakingDangerZoneDamage(float damage)
        {
            // Danger-zone damage has no attacker, so only the victim is checked: it must be the
            // local player or the unit currently being spectated.
            if (_destroyableController.DestroyableModel.IsPlayer || _unitController != null &&_unitController.Model.IsSpectatorTarget )
                ShowTakeDamage(damage, 0, HitType.None);
        }

        private void OnTakingDamage(IDestroyableController damager, float damage, float enhancedFactor, HitType type)
        {
            // Hits on or by the local player always show. Otherwise the victim must be a unit, and
            // either it or an attacking unit must be the spectator target.
            if (_destroyableController.DestroyableModel.IsPlayer ||damager != null && damager.DestroyableModel.IsPlayer )
            {
                ShowTakeDamage(damage, enhancedFactor, type);
            }
            else 
                if(_unitController != null && (_unitController.Model.IsSpectatorTarget || (damager is IUnitController unitController && unitController.Model.IsSpectatorTarget)))
                    ShowTakeDamage(damage, enhancedFactor, type);
        }

        private void ShowTakeDamage(float damage, float enhanced, HitType type)
        {
            // Damage accumulates until a number is actually spawned, so hits held back by the
            // pause below are added to the next number shown.
            _damage += damage;
            // At the cap the oldest view is hidden, the time is stamped, and spawning pauses for
            // RemoveTime. For example, with 20 views up, a 15-point hit removes the oldest and is
            // held back. A 10-point hit 0.3 s later then shows as 25.
            if (_damagePoints.Count >= MaxCount)
            {
                _damagePoints[0].Hide();
                _currentRemoveTime = Time.realtimeSinceStartup;
            }
            if (Time.realtimeSinceStartup - _currentRemoveTime < RemoveTime) return;
            var point = _damagePointsPool.Spawn();
            _damagePoints.Add(point);
            point.transform.SetParent(transform, false);
            // Integer Random.Range excludes its upper bound, so x lands on -50..40 and y on 0..30,
            // in steps of 10.
            point.transform.localPosition = new Vector3(Random.Range(-5, 5) * 10, Random.Range(0, 4) * 10);
            var userUIType = GetDamageType(type, enhanced);
            point.Show(this, Mathf.CeilToInt(_damage), userUIType);
            _damage = 0;
        }

        private DamageType GetDamageType(HitType hitType, float enhancedFactor)
        {
            switch (hitType)
            {
                case HitType.None:
                case HitType.Standard:
                    // Only a factor above 0.2 picks the enhanced variant: 0.25 gives
                    // StandardEnhanced, while exactly 0.2 stays Standard.
                    return enhancedFactor > EnhancedFactorShow ? DamageType.StandardEnhanced : DamageType.Standard;
                case HitType.Critical:
                    return enhancedFactor > EnhancedFactorShow ? DamageType.CriticalEnhanced : DamageType.Critical;
                case HitType.Scratch:
                    return enhancedFactor > EnhancedFactorShow ? DamageType.ScratchEnhanced : DamageType.Scratch;
                default:
                    Debug.Log("Uncorrect hit type");
                    return DamageType.Standard;
            }
        }

        private void DestroyableModelOnDieEvent()
        {
            _destroyableController.DestroyableModel.TakingDamageEvent -= OnTakingDamage;
            _destroyableController.DestroyableModel.DieEvent -= DestroyableModelOnDieEvent;
        }
    }
}
