/*
 * Drives a weapon's aiming indicator. Rotate turns the aim transform around Y from stick input. It
 * can also lock onto an active unit target, and it records a short history of headings that
 * FireDirection reads. ApplyWeapon must run before Activate: it builds the pointer rule that
 * Activate starts and sets up the sniper offset and scale camera behaviours, which Zenject
 * injection created and registered with the battle camera. Activate and Deactivate show or hide
 * the cone and circle and switch those behaviours, and Dispose unregisters them when the object is
 * destroyed.
 */
using System;
using System.Collections.Generic;
using Design.Model.Enums;
using JetBrains.Annotations;
using NORLAVEX.Aim;
using NORLAVEX.Battle;
using NORLAVEX.Battle.Network;
using NORLAVEX.Battle.Targeting.TargetSelection;
using NORLAVEX.Battle.Targets.Pointers.Domain;
using NORLAVEX.Battle.Targets.Pointers.Rules;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Controls;
using NORLAVEX.Core.Camera.OffsetBehaviours;
using NORLAVEX.Core.Camera.ScaleBehaviours;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Targets.Pointers
{
    public class WeaponPointer : MonoBehaviour, IWeaponPointer
    {
        /// <summary>
        /// Used twice: as the SmoothDampAngle smooth time for normal turning, and as the lifetime
        /// in seconds of each recorded heading.
        /// </summary>
        private const float DirectionPlayback = 0.1f;
        /// <summary>
        /// Minimum interval in seconds between recorded headings, so with the 0.1 s lifetime the
        /// history holds only a few entries.
        /// </summary>
        private const float SaveTime = 0.04f;
        private IPointerRule _currentPointerRule;

        [SerializeField] private Color _activeBaseColor;
        [SerializeField] private Color _activeFilledColor;
        [SerializeField] private Color _cancelColor;

        [SerializeField, UsedImplicitly]
        private Transform _aimTransform;

        [SerializeField, UsedImplicitly]
        private AimConus _aimConus;

        [SerializeField, UsedImplicitly]
        private AimCircle _aimCircle;

        [Inject] private IBattleManager _battleManager;
        private ITargetManager _targetManager;
        public bool IsDirectionShoot { get; private set; }

        public Vector3 Direction => _pointerDirection * Vector3.forward;

        public Vector3 FireDirection
        {
            get
            {
                // With no recorded heading yet, or after Deactivate emptied the list, the live
                // pointer direction is used.
                if (_directionInfos.Count == 0)
                    return _pointerDirection * Vector3.forward;

                // Each entry starts at DirectionPlayback and counts down, so the smallest Time is
                // the oldest entry still kept. Firing therefore uses the heading from up to about
                // 0.1 s earlier. Entries can sit at or below zero, because expired ones are pruned
                // only when the next heading is saved.
                var minDirectionInfo = _directionInfos[0];
                foreach (var directionInfo in _directionInfos)
                    if (minDirectionInfo.Time > directionInfo.Time)
                        minDirectionInfo = directionInfo;

                return minDirectionInfo.Direction * Vector3.forward;
            }
        }

        private SnipeOffsetBehaviour _offsetBehaviour;
        private SnipeScaleBehaviour _scaleBehaviour;
        private float _weaponPointerVelocity;
        private Quaternion _pointerDirection;
        private List<DirectionInfo> _directionInfos;
        private float _nextSave;

        public Transform Transform => transform;

        /// <summary>
        /// Zero while no weapon has been applied.
        /// </summary>
        public float Result => _currentPointerRule?.Result ?? 0;

        /// <summary>
        /// Lock timer for the unit-target branch of Rotate. It is set to 1 s when the aim lines up
        /// with a unit and counts down while the gap stays under 10 degrees. It starts at 0, so
        /// nothing is held before the first lock.
        /// </summary>
        private float Timer { get; set; }
        private bool _wait;

        public void Rotate(float vertical, float horizontal, float time)
        {
            // Turns stick input into a Y angle in degrees, with 0 as forward. Vertical 1,
            // horizontal 0 gives Atan2(1, -0) = 90, minus 90 = 0. Horizontal 1, vertical 0 gives
            // 180 - 90 = 90, facing +X.
            var aimRotationY = Mathf.Atan2(vertical, -horizontal) * Mathf.Rad2Deg - 90f;

            IsDirectionShoot = true;
            float rotationEuleY;

            var target = _targetManager.ActiveTarget;
            // Snapping applies only when the Reserved1 debug setting is on and the active target
            // is a unit. Otherwise the aim just eases toward the stick angle.
            if (DebugSettings.Instance.Settings.Reserved1)
            {
                if (target == null || !target.Target.DestroyableController.DestroyableModel.IsUnit)
                {
                    rotationEuleY = Mathf.SmoothDampAngle(_aimTransform.localEulerAngles.y, aimRotationY,
                        ref _weaponPointerVelocity, DirectionPlayback);
                }
                else
                {
                    var directionUnit = (_targetManager.ActiveTarget.Target.TargetTransform.position - transform.position);
                    // Heading from this pointer to the target on the XZ plane, with 0 along +Z,
                    // matching the stick angle convention.
                    var unitRotationY = Mathf.Atan2(directionUnit.x, directionUnit.z) * Mathf.Rad2Deg;

                    // Both angles go through Quaternion.Euler(...).eulerAngles so they share the
                    // 0-360 range before comparing, e.g. a stick angle of -90 becomes 270.
                    var unitRotationEuleY = Quaternion.Euler(new Vector3(0, unitRotationY, 0)).eulerAngles.y;
                    var aimRotationEuleY = Quaternion.Euler(new Vector3(0, aimRotationY, 0)).eulerAngles.y;

                    var diff = System.Math.Abs(aimRotationEuleY - unitRotationEuleY);
                    // Three bands by gap. Under 0.5 degrees the aim snaps onto the unit and arms
                    // the 1 s timer. Under 3 degrees it eases with a 2 s smooth time, so it drifts
                    // off the target slowly. Beyond that it follows the stick at normal speed.
                    if (diff < 0.5f)
                    {
                        _wait = true;
                        Timer = 1f;
                        rotationEuleY = unitRotationY;
                    }
                    else if (diff < 3f)
                    {
                        _wait = false;
                        rotationEuleY = Mathf.SmoothDampAngle(_aimTransform.localEulerAngles.y, aimRotationY,
                            ref _weaponPointerVelocity, 2f);
                    }
                    else
                    {
                        _wait = false;
                        rotationEuleY = Mathf.SmoothDampAngle(_aimTransform.localEulerAngles.y, aimRotationY,
                            ref _weaponPointerVelocity, DirectionPlayback);
                    }

                    // Inside 10 degrees the timer runs down, and while it is positive the exact
                    // unit heading overrides the band result. For example, after a lock, a 5
                    // degree stick offset still holds on the unit until one second of Rotate time
                    // has passed. Outside 10 degrees the timer is left untouched.
                    if (diff < 10f)
                    {
                        Timer -= time;
                        if (Timer > 0)
                        {
                            rotationEuleY = unitRotationY;
                        }
                    }
                }
            }
            else
            {
                rotationEuleY = Mathf.SmoothDampAngle(_aimTransform.localEulerAngles.y, aimRotationY,
                    ref _weaponPointerVelocity, DirectionPlayback);
            }

            // The aim transform's localEulerAngles.y is the next call's SmoothDampAngle start. The
            // same heading becomes Direction and is fed to the history.
            _aimTransform.localEulerAngles = new Vector3(0, rotationEuleY, 0);
            _pointerDirection = Quaternion.Euler(new Vector3(0, rotationEuleY, 0));
            UpdateDirections(_pointerDirection, time);
        }

        public void ApplyControlStrategy(IControlStrategy controlStrategy)
        {
            _offsetBehaviour.ApplyStrategy(controlStrategy);
            _scaleBehaviour.ApplyStrategy(controlStrategy);
        }

        /// <summary>
        /// ApplyWeapon must have run first, because the rule started here is used without a null
        /// check.
        /// </summary>
        public void Activate(IWeaponModel weaponModel, ITargetManager targetManager)
        {
            _targetManager = targetManager;
            IsDirectionShoot = true;
            SetActive(true);
            SetCancelStatus(false);
            _aimConus.ShowConus();
            _aimCircle.ShowCircle();
            _offsetBehaviour.Activate();
            _scaleBehaviour.Activate();

            _currentPointerRule.Do(OnComplete);
        }

        /// <summary>
        /// Undoes Activate but leaves the GameObject active. The rule is reset only if one exists,
        /// and the emptied history makes FireDirection fall back to the live direction.
        /// </summary>
        public void Deactivate()
        {
            _offsetBehaviour.Deactivate();
            _scaleBehaviour.Deactivate();
            _aimConus.HideConus();
            _aimCircle.HideCircle();
            IsDirectionShoot = false;
            _currentPointerRule?.RestoreDefault();
            _directionInfos.Clear();
        }

        /// <summary>
        /// Only the offset behaviour receives the force flag.
        /// </summary>
        public void Reset(bool force = false)
        {
            _offsetBehaviour.Reset(force);
            _scaleBehaviour.Reset();
        }

        public void SetActive(bool status)
        {
            gameObject.SetActive(status);
        }

        /// <summary>
        /// Cancel paints the cone base, fill and circle in one colour. Clearing it restores the
        /// serialized active colours and the circle's own BaseColor.
        /// </summary>
        public void SetCancelStatus(bool cancel)
        {
            if (cancel)
            {
                _aimConus.ColorFilled = _cancelColor;
                _aimConus.ColorBase = _cancelColor;
                _aimCircle.Color = _cancelColor;
            }
            else
            {
                _aimConus.ColorBase = _activeBaseColor;
                _aimConus.ColorFilled = _activeFilledColor;
                _aimCircle.Color = _aimCircle.BaseColor;
            }
        }

        /// <summary>
        /// Replaces the pointer rule for the new weapon and binds it to the cone before the camera
        /// behaviours are reconfigured.
        /// </summary>
        public void ApplyWeapon(IWeaponModel weaponModel)
        {
            _currentPointerRule = GetRule(weaponModel);
            _currentPointerRule.Init(_aimConus);
            // Both camera behaviours are zeroed first so that switching weapons drops the previous
            // weapon's settings. Only Sniper (offset) or Scale (scale) then gets values.
            _offsetBehaviour.Initialize(0, 0, 0);
            _scaleBehaviour.Initialize(0, 0, 0);
            if (weaponModel.AimType == WeaponAimType.Sniper)
            {
                _offsetBehaviour.Initialize(weaponModel.SnipeDistance, weaponModel.SnipeSmoothTime,
                    weaponModel.SnipeResetTime);
            }
            else if (weaponModel.AimType == WeaponAimType.Scale)
            {
                _scaleBehaviour.Initialize(weaponModel.SnipeDistance, weaponModel.SnipeSmoothTime,
                    weaponModel.SnipeResetTime);
            }

            // The circle radius follows the weapon's auto-target range whatever the aim type.
            _aimCircle.Radius = weaponModel.AutoTargetRangeOn;
        }

        /// <summary>
        /// Mirrors OnInitialize: unregisters both behaviours from the battle camera before
        /// disposing them.
        /// </summary>
        public void Dispose()
        {
            _battleManager.BattleCamera.RemoveOffsetBehaviour(_offsetBehaviour);
            _battleManager.BattleCamera.RemoveScaleBehaviour(_scaleBehaviour);
            _offsetBehaviour.Dispose();
            _scaleBehaviour.Dispose();
        }

        [UsedImplicitly]
        private void Awake()
        {
            _directionInfos = new List<DirectionInfo>();
            _nextSave = 0;
        }

        /// <summary>
        /// Zenject calls this after filling injected fields, so _battleManager is set. The
        /// behaviours exist only from this point, so every method that touches them relies on
        /// injection having happened.
        /// </summary>
        [Inject]
        private void OnInitialize()
        {
            _offsetBehaviour = new SnipeOffsetBehaviour();
            _battleManager.BattleCamera.AddOffsetBehaviour(_offsetBehaviour);
            _scaleBehaviour = new SnipeScaleBehaviour();
            _battleManager.BattleCamera.AddScaleBehaviour(_scaleBehaviour);
        }

        [UsedImplicitly]
        private void OnDestroy() => Dispose();

        /// <summary>
        /// Every pointer gets range MaxRange, aim time EnhancedShotTime and the weapon's Angle. The
        /// enhanced types differ only in rule class and constructor value, and unlisted types fall
        /// back to the base rule.
        /// </summary>
        private IPointerRule GetRule(IWeaponModel weaponModel)
        {
            switch (weaponModel.EnhancedType)
            {
                case WeaponEnhancedType.Accuracy:
                    // The constructor value is the angle narrowed by the bonus relative to
                    // AutoTargetAccuracy: Angle 30, bonus 10, accuracy 50 gives 30 - 30*10/50 =
                    // 24.
                    return new AccuracyPointerRule(
                        new AccuracyPointer(weaponModel.Angle -
                                            weaponModel.Angle * weaponModel.EnhancedShotBonus /
                                            weaponModel.AutoTargetAccuracy)
                        {
                            Length = weaponModel.MaxRange,
                            AimTime = weaponModel.EnhancedShotTime,
                            Angle = weaponModel.Angle,
                        });
                case WeaponEnhancedType.Range:
                    // The constructor value is the range widened the same way: MaxRange 100, bonus
                    // 10, accuracy 50 gives 100 + 100*10/50 = 120.
                    return new RangePointerRule(
                        new RangePointer(weaponModel.MaxRange + weaponModel.MaxRange * weaponModel.EnhancedShotBonus /
                            weaponModel.AutoTargetAccuracy)
                        {
                            Length = weaponModel.MaxRange,
                            AimTime = weaponModel.EnhancedShotTime,
                            Angle = weaponModel.Angle,
                        });
                case WeaponEnhancedType.Damage:
                    return new DamagePointerRule(
                        new DamagePointer
                        {
                            Length = weaponModel.MaxRange,
                            AimTime = weaponModel.EnhancedShotTime,
                            Angle = weaponModel.Angle,
                        });
                default:
                    return new BasePointerRule(new BasePointer
                    {
                        Length = weaponModel.MaxRange,
                        AimTime = weaponModel.EnhancedShotTime,
                        Angle = weaponModel.Angle,
                    });
            }
        }

        /// <summary>
        /// Pausing tears down the active pointer state, and resuming does not reactivate it.
        /// </summary>
        [UsedImplicitly]
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
                Deactivate();
        }

        private void OnComplete()
        {
        }

        /// <summary>
        /// Ages the history by the frame time and saves the current heading at most once per
        /// SaveTime.
        /// </summary>
        private void UpdateDirections(Quaternion pointerDirection, float time)
        {
            _nextSave -= time;

            // DirectionInfo is a struct, so each entry is copied, changed and written back.
            // Changing only the copy would leave the list unaged.
            for (var i = 0; i < _directionInfos.Count; i++)
            {
                var info = _directionInfos[i];
                info.Time -= time;
                _directionInfos[i] = info;
            }

            // At 60 fps (time about 0.0167) the countdown from 0.04 drops below zero on every
            // third call, so a heading is saved about every 0.05 s.
            if (_nextSave >= 0)
                return;

            var directionInfo = new DirectionInfo
            {
                Direction = pointerDirection,
                Time = DirectionPlayback
            };

            // Expired entries are pruned only here, and the newest goes to index 0, so the list
            // runs newest first.
            _directionInfos.RemoveAll(d => d.Time <= 0);
            _directionInfos.Insert(0, directionInfo);
            _nextSave = SaveTime;
        }

        /// <summary>
        /// Heading snapshot with its remaining lifetime in seconds.
        /// </summary>
        private struct DirectionInfo
        {
            public float Time;
            public Quaternion Direction;
        }
    }
}
