/*
 * Typed float properties over the keyed store inherited from AttributesBase<WeaponAttributeType>:
 * every property reads through Get and writes through Set using the WeaponAttributeType key with
 * its own name, so property access and a direct Get or Set on that key see the same value.
 */
using Design.Model.Enums;

namespace Design.Model.Unity.Attributes
{
    public class WeaponAttributes : AttributesBase<WeaponAttributeType>
    {
        public float DamagePerShot
        {
            get => Get(WeaponAttributeType.DamagePerShot);
            set => Set(WeaponAttributeType.DamagePerShot, value);
        }
        public float Range
        {
            get => Get(WeaponAttributeType.Range);
            set => Set(WeaponAttributeType.Range, value);
        }
        public float SpreadAngle
        {
            get => Get(WeaponAttributeType.SpreadAngle);
            set => Set(WeaponAttributeType.SpreadAngle, value);
        }
        /// <summary>
        /// Count-like values such as MagazineSize and AmmoPerShot are also floats, like every value
        /// here; a caller needing a whole number must round or cast it.
        /// </summary>
        public float MagazineSize
        {
            get => Get(WeaponAttributeType.MagazineSize);
            set => Set(WeaponAttributeType.MagazineSize, value);
        }
        public float AmmoPerShot
        {
            get => Get(WeaponAttributeType.AmmoPerShot);
            set => Set(WeaponAttributeType.AmmoPerShot, value);
        }
        /// <summary>
        /// SwitchTime and ReloadTime are separate keys, so changing one does not affect the other.
        /// </summary>
        public float SwitchTime
        {
            get => Get(WeaponAttributeType.SwitchTime);
            set => Set(WeaponAttributeType.SwitchTime, value);
        }
        public float ReloadTime
        {
            get => Get(WeaponAttributeType.ReloadTime);
            set => Set(WeaponAttributeType.ReloadTime, value);
        }
        public float CameraScale
        {
            get => Get(WeaponAttributeType.CameraScale);
            set => Set(WeaponAttributeType.CameraScale, value);
        }
        /// <summary>
        /// The three Snipe values are stored under three independent keys; none is derived from
        /// another.
        /// </summary>
        public float SnipeDistance
        {
            get => Get(WeaponAttributeType.SnipeDistance);
            set => Set(WeaponAttributeType.SnipeDistance, value);
        }
        public float SnipeResetTime
        {
            get => Get(WeaponAttributeType.SnipeResetTime);
            set => Set(WeaponAttributeType.SnipeResetTime, value);
        }
        public float SnipeSmoothTime
        {
            get => Get(WeaponAttributeType.SnipeSmoothTime);
            set => Set(WeaponAttributeType.SnipeSmoothTime, value);
        }
        /// <summary>
        /// A value and its paired time, such as SlowAfterShot and SlowAfterShotTime, sit in
        /// separate keys; setting one leaves the other as it was.
        /// </summary>
        public float SlowAfterShot
        {
            get => Get(WeaponAttributeType.SlowAfterShot);
            set => Set(WeaponAttributeType.SlowAfterShot, value);
        }
        public float SlowAfterShotTime
        {
            get => Get(WeaponAttributeType.SlowAfterShotTime);
            set => Set(WeaponAttributeType.SlowAfterShotTime, value);
        }
        /// <summary>
        /// SlowAimShot and SlowReload are likewise stored under keys of their own.
        /// </summary>
        public float SlowAimShot
        {
            get => Get(WeaponAttributeType.SlowAimShot);
            set => Set(WeaponAttributeType.SlowAimShot, value);
        }
        public float SlowReload
        {
            get => Get(WeaponAttributeType.SlowReload);
            set => Set(WeaponAttributeType.SlowReload, value);
        }
        /// <summary>
        /// AimAccuracy and AutoTargetAccuracy are distinct keys; nothing here combines them.
        /// </summary>
        public float AimAccuracy
        {
            get => Get(WeaponAttributeType.AimAccuracy);
            set => Set(WeaponAttributeType.AimAccuracy, value);
        }
        public float AutoTargetAccuracy
        {
            get => Get(WeaponAttributeType.AutoTargetAccuracy);
            set => Set(WeaponAttributeType.AutoTargetAccuracy, value);
        }
        /// <summary>
        /// AutoTargetRangeOn and AutoTargetRangeOff are two separate stored values; this class does
        /// not relate or order them.
        /// </summary>
        public float AutoTargetRangeOn
        {
            get => Get(WeaponAttributeType.AutoTargetRangeOn);
            set => Set(WeaponAttributeType.AutoTargetRangeOn, value);
        }
        public float AutoTargetRangeOff
        {
            get => Get(WeaponAttributeType.AutoTargetRangeOff);
            set => Set(WeaponAttributeType.AutoTargetRangeOff, value);
        }
        /// <summary>
        /// EnhancedShotBonus and EnhancedShotTime live under separate keys.
        /// </summary>
        public float EnhancedShotBonus
        {
            get => Get(WeaponAttributeType.EnhancedShotBonus);
            set => Set(WeaponAttributeType.EnhancedShotBonus, value);
        }
        public float EnhancedShotTime
        {
            get => Get(WeaponAttributeType.EnhancedShotTime);
            set => Set(WeaponAttributeType.EnhancedShotTime, value);
        }
        /// <summary>
        /// AimCriticalHitChance and CriticalHitChance are different keys; reading one never falls
        /// back to the other here.
        /// </summary>
        public float AimCriticalHitChance
        {
            get => Get(WeaponAttributeType.AimCriticalHitChance);
            set => Set(WeaponAttributeType.AimCriticalHitChance, value);
        }
        public float CriticalHitChance
        {
            get => Get(WeaponAttributeType.CriticalHitChance);
            set => Set(WeaponAttributeType.CriticalHitChance, value);
        }
        public float CriticalHitFactor
        {
            get => Get(WeaponAttributeType.CriticalHitFactor);
            set => Set(WeaponAttributeType.CriticalHitFactor, value);
        }
        /// <summary>
        /// The three Scratch values, like the critical pair, are independent keys with no computed
        /// link between them.
        /// </summary>
        public float ScratchHitChance
        {
            get => Get(WeaponAttributeType.ScratchHitChance);
            set => Set(WeaponAttributeType.ScratchHitChance, value);
        }
        public float ScratchHitFactor
        {
            get => Get(WeaponAttributeType.ScratchHitFactor);
            set => Set(WeaponAttributeType.ScratchHitFactor, value);
        }
        public float ScratchHitDistance
        {
            get => Get(WeaponAttributeType.ScratchHitDistance);
            set => Set(WeaponAttributeType.ScratchHitDistance, value);
        }
        /// <summary>
        /// ProjectileSpeed, TimeBetweenShots and DismissAngle follow the same one-key pattern as
        /// the rest.
        /// </summary>
        public float ProjectileSpeed
        {
            get => Get(WeaponAttributeType.ProjectileSpeed);
            set => Set(WeaponAttributeType.ProjectileSpeed, value);
        }
        public float TimeBetweenShots
        {
            get => Get(WeaponAttributeType.TimeBetweenShots);
            set => Set(WeaponAttributeType.TimeBetweenShots, value);
        }
        public float DismissAngle
        {
            get => Get(WeaponAttributeType.DismissAngle);
            set => Set(WeaponAttributeType.DismissAngle, value);
        }
    }
}
