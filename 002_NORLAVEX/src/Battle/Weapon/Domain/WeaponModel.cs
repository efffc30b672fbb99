/*
 * Shared data for every weapon: identity, assets, damage, ranges, auto-target, critical-hit and
 * scratch-hit settings, plus movement effects applied while aiming, shooting and reloading. Most
 * members are plain auto-properties that raise nothing. EnhancedShotTime and the three Snipe
 * properties raise ModelChangedEvent on every set, and subclasses raise the same event through
 * ModelChanged. The constructor fills every effect property with a zero-strength effect, so they
 * are non-null before any preset overrides them.
 */
using System;
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Inventory;
using NORLAVEX.Battle.Effects.Domain;
using Design.Model.Enums;

namespace NORLAVEX.Battle.Weapon.Domain
{
    public abstract class WeaponModel : IWeaponModel
    {
        //base
        public event Action<IWeaponModel> ModelChangedEvent;
        public WeaponCategory Category { get; set; }
        public WeaponAnimationType WeaponAnimationType { get; set; }
        public WeaponEnhancedType EnhancedType { get; set; }
        public WeaponAimType AimType { get; set; }
        public Ammo Ammo { get; set; }
        public int RuntimeId { get; set; }
        public string AssetName { get; set; }
        public string ProjectileAssetName { get; set; }
        public WeaponBehavior WeaponBehavior { get; set; }
        public float DamagePerShot { get; set; }
        public float EnhancedShotBonus { get; set; }
        
        
        /// <summary>
        /// The setter has no equality check, so assigning the same value still raises
        /// ModelChangedEvent.
        /// </summary>
        public float EnhancedShotTime
        {
            get => _enhancedShotTime;
            set
            {
                _enhancedShotTime = value;
                ModelChanged();
            }
        }
        
        public float DelayBeforeShoot { get; set; }
        public float SwitchTime { get; set; }
        public float CameraScale { get; set; }
        public float AutoTargetRangeOn { get; set; }
        public float AutoTargetRangeOff { get; set; }

        //shoot
        public float TimeBetweenShoot { get; set; }
        public float MinRange { get; set; }
        public float MaxRange { get; set; }
        /// <summary>
        /// Seconds since the last shot. The controller adds frame time to it each update and resets
        /// it to 0 when a shot fires.
        /// </summary>
        public float ShootTimer { get; set; }
        public float AutoTargetAccuracy { get; set; }
        public float AimAccuracy { get; set; }
        
        public MoveEffect AimMoveEffect { get; set; }
        public ShootEffect ShootMoveEffect { get; set; }
        public MoveEffect ReloadMoveEffect { get; set; }
        public WeaponInfo WeaponInfo  { get; set; }
        public string NameLocalizationKey { get; set; }
        public int LootWeight { get; set; }

        public float SnipeSmoothTime
        {
            get => _snipeSmoothTime;
            set 
            {
                _snipeSmoothTime = value;
                ModelChanged();
            }
        }
        
        public float SnipeResetTime 
        {
            get => _snipeResetTime;
            set
            {
                _snipeResetTime = value;
                ModelChanged();
            }
        }
        
        public float SnipeDistance 
        {
            get => _snipeDistance;
            set
            {
                _snipeDistance = value;
                ModelChanged();
            }
        }
        
        public float Angle  { get; set; }
        public float DismissAngle  { get; set; }
        /// <summary>
        /// Squared ranges let distance checks compare against a squared magnitude without a square
        /// root. For example, a range of 4 gives 16.
        /// </summary>
        public float SqrAutoTargetRange => AutoTargetRangeOn * AutoTargetRangeOn;
        public float SqrTargetRangeOff => AutoTargetRangeOff * AutoTargetRangeOff;
        
        //critical
        public float CriticalHitChance { get; set; }
        public float AimCriticalHitChance { get; set; }
        public float CriticalHitFactor { get; set; }
        //scratch
        public float ScratchHitChance { get; set; }
        public float ScratchHitFactor { get; set; }
        public float ScratchHitDistance { get; set; }
        
        private float _damagePerShot;
        private float _enhancedShotTime;
        private float _snipeSmoothTime;
        private float _snipeResetTime;
        private float _snipeDistance;

        protected WeaponModel(WeaponCategory category, WeaponAnimationType weaponAnimationType, Ammo ammo)
        {
            Category = category;
            Ammo = ammo;
            WeaponAnimationType = weaponAnimationType;
            
            // Zero-strength defaults; presets replace AimMoveEffect, for example ScatterShootModel
            // uses 0.7.
            AimMoveEffect = new MoveEffect(0);
            ReloadMoveEffect = new MoveEffect(0);
            ShootMoveEffect = new ShootEffect(0,0);
        }

        /// <summary>
        /// Protected so subclasses such as RangedWeaponModel.MagazineSize raise the same event,
        /// passing this model to listeners.
        /// </summary>
        protected void ModelChanged()
        {
            ModelChangedEvent?.Invoke(this);
        }
    }
}
