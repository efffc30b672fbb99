/*
 * Holds one shot's inputs: the network listener receives it from the weapon manager's shoot event,
 * and the weapon controllers read it as ShootData.
 */
using System;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Targeting;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon.Domain;
using NORLAVEX.Battle.Weapon.Magazine;
using NORLAVEX.Battle.Weapon.Melee.Model;
using NORLAVEX.Battle.Weapon.Melee.Projectile;
using NORLAVEX.Battle.Weapon.Melee.View;
using NORLAVEX.Battle.Weapon.Projectile;
using NORLAVEX.Battle.Weapon.Projectile.Domain;
using NORLAVEX.Battle.Weapon.Range.Model;
using NORLAVEX.Battle.Weapon.Range.View;
using NORLAVEX.Core;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NORLAVEX.Battle.Weapon
{
    public class WeaponShootData
    {
        /// <summary>
        /// The constructor does not set this, so it stays null until assigned; the weapon
        /// controllers read it as the shot's holder.
        /// </summary>
        public IUnitController WeaponHolder { get; set; }
        public IDestroyableController Target {get; private set;}
        public float EnhancedFactor {get; private set;}
        public Vector3 Direction {get; private set;}
        public HitType HitType {get; set;}
        public bool IsAutoTarget { get; set; }

        /// <summary>
        /// Target, EnhancedFactor and Direction are fixed here, while HitType and IsAutoTarget stay
        /// writable afterwards.
        /// </summary>
        public WeaponShootData(bool isAutoTarget, IDestroyableController target, float enhancedFactor, Vector3 direction, HitType type)
        {
            IsAutoTarget = isAutoTarget;
            Target = target;
            EnhancedFactor = enhancedFactor;
            Direction = direction;
            HitType = type;
        }
    }
}
