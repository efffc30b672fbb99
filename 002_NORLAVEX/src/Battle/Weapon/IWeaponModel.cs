/*
 * Data for one weapon, kept as mostly settable properties. They cover category, animation,
 * enhanced and aim types, identifiers and asset names, damage and timing values, targeting ranges
 * and accuracies, movement and shoot effects, sniper camera settings, and hit chances and factors.
 * ModelChangedEvent passes the model itself to its listeners.
 */
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Inventory;
using Design.Model;
using Design.Model.Enums;
using NORLAVEX.Attributes;
using UnityEngine;
using System;

namespace NORLAVEX.Battle.Weapon
{
	public interface IWeaponModel
    {
        event Action<IWeaponModel> ModelChangedEvent;

        WeaponCategory Category { get; set; }

        WeaponAnimationType WeaponAnimationType { get; set; }

        WeaponEnhancedType EnhancedType { get; set; }

        WeaponAimType AimType { get; set; }

        /// <summary>
        /// Ammo has only a getter, unlike the surrounding members.
        /// </summary>
        Ammo Ammo { get; }

        int RuntimeId { get; set; }

        string AssetName { get; set; }
        
        string ProjectileAssetName { get; set; }

        WeaponBehavior WeaponBehavior { get; set; }

        float DamagePerShot { get; set; }

        float EnhancedShotBonus { get; set; }

        float EnhancedShotTime { get; set; }
        
        float DelayBeforeShoot { get; set; }

        float SwitchTime { get; set; }

        float CameraScale { get; set; }

        /// <summary>
        /// Auto-targeting has separate on and off ranges.
        /// </summary>
        float AutoTargetRangeOn { get; set; }

        float AutoTargetRangeOff { get; set; }

        float TimeBetweenShoot { get; set; }

        float MinRange { get; set; }

        float MaxRange { get; set; }

        float ShootTimer { get; set; }

        float AutoTargetAccuracy { get; set; }

        float AimAccuracy { get; set; }

        MoveEffect AimMoveEffect { get; set; }

        ShootEffect ShootMoveEffect { get; set; }

        MoveEffect ReloadMoveEffect { get; set; }

        float SnipeSmoothTime { get; set; }

        float SnipeResetTime { get; set; }

        float SnipeDistance { get; set; }

        float Angle { get; set; }

        WeaponInfo WeaponInfo { get; set; }

        string NameLocalizationKey { get; set; }

        int LootWeight { get; set; }

        float DismissAngle { get; set; }

        /// <summary>
        /// These two squared ranges have no setter, unlike the range settings above.
        /// </summary>
        float SqrAutoTargetRange { get; }

        float SqrTargetRangeOff { get; }

        /// <summary>
        /// Critical hits have separate chances for normal and aimed fire plus one factor. Scratch
        /// hits have a chance, a factor and a distance.
        /// </summary>
        float CriticalHitChance { get; set; }

        float AimCriticalHitChance { get; set; }

        float CriticalHitFactor { get; set; }

        float ScratchHitChance { get; set; }

        float ScratchHitFactor { get; set; }

        float ScratchHitDistance { get; set; }
    }
}
