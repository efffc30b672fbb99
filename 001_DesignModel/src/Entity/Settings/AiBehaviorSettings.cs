/*
 * Bot behavior settings that also implement IAiBehavior. They hold scalar tuning values for path
 * finding, targeting, dressing chances, distances and safe zone offsets, plus a list of presets.
 * Two static helpers return fixed lists of weapon categories.
 */
using System;
using System.Collections.Generic;
using Design.Model.Api;
using Design.Model.Enums;

namespace Design.Model.Entity.Settings
{
    public class AiBehaviorSettings : SettingObject, IAiBehavior
    {
        public AiBehaviorSettings()
        {
            // Presets starts as an empty list, so a new instance never holds null there.
            Presets = new List<AiPreset>();
        }

        public AiPathFinderType PathFinderType { get; set; }
        public AiTargetType TargetType { get; set; }
        public TimeSpan WarmupTime { get; set; }
        public float DressChance { get; set; }
        public float DressFullsetChance { get; set; }
        public float DressPremiumChance { get; set; }
        public float PickupDistance { get; set; }
        public float SafetyDistance { get; set; }
        public float HitTolerance { get; set; }
        public float PositionTolerance { get; set; }
        public float CalculablePathLength { get; set; }
        public float NextPointDistanceMin { get; set; }
        public float NextPointDistanceMax { get; set; }
        public float TeamLeaderDistanceMin { get; set; }
        public float TeamLeaderDistanceMax { get; set; }
        public float StrafeSectorAngle { get; set; }
        public float SafezoneBorderOffset { get; set; }
        public float SafezoneCenterOffset { get; set; }
        public bool EnableWeaponUpgrade { get; set; }
        /// <summary>
        /// AvailableNames is a single string, and this type does not say how the names inside it
        /// are separated.
        /// </summary>
        public string AvailableNames { get; set; }

        public List<AiPreset> Presets { get; set; }


        /// <summary>
        /// Builds a new three-item list on every call, so no caller shares its list with another.
        /// Its entries are Shotgun, AssaultRifle and SniperRifle.
        /// </summary>
        public static IReadOnlyCollection<WeaponCategory> GetWeaponClasses()
        {
            return new List<WeaponCategory>
            {
                WeaponCategory.Shotgun,
                WeaponCategory.AssaultRifle,
                WeaponCategory.SniperRifle
            };
        }

        /// <summary>
        /// Builds a new eight-item list on every call in the order written, from Melee at index 0
        /// to SniperRifle at index 7. Its last three entries are the same categories
        /// GetWeaponClasses returns.
        /// </summary>
        public static IReadOnlyCollection<WeaponCategory> GetWeaponGradation()
        {
            return new List<WeaponCategory>
            {
                WeaponCategory.Melee,
                WeaponCategory.Pistol,
                WeaponCategory.Smg,
                WeaponCategory.Dmr,
                WeaponCategory.Carabin,
                WeaponCategory.Shotgun,
                WeaponCategory.AssaultRifle,
                WeaponCategory.SniperRifle
            };
        }
    }
}
