/*
 * A localized, tiered weapon with a projectile asset name, behavior, category, and aim, enhanced
 * and animation types with an animation time. It has an optional ammo link through the nullable
 * AmmoId, and the constructor creates its attribute and modifier lists empty. Category holds a
 * WeaponCategory, the same enum the bot settings list in their fixed weapon orders.
 */
using System;
using System.Collections.Generic;
using Design.Model.Api;
using Design.Model.Base;
using Design.Model.Entity.Attributes;
using Design.Model.Entity.Modifiers;
using Design.Model.Enums;

namespace Design.Model.Entity
{
    public class Weapon : LocalizedEntity, IEntityTier
    {
        public Weapon()
        {
            Attributes = new List<WeaponAttribute>();
            Modifiers = new List<Modifier>();
        }

        public string ProjectileAssetName { get; set; }
        public int ValueTier { get; set; }
        public WeaponBehavior Behavior { get; set; }
        public WeaponCategory Category { get; set; }
        public WeaponAimType AimType { get; set; }
        public WeaponEnhancedType EnhancedType { get; set; }
        public WeaponAnimationType AnimationType { get; set; }
        public TimeSpan AnimationTime { get; set; }

        public Ammo Ammo { get; set; }
        public int? AmmoId { get; set; }

        public List<WeaponAttribute> Attributes { get; set; }

        public List<Modifier> Modifiers { get; set; }
    }
}
