/*
 * Base entity for all modifiers: a Value with a Relative flag, an unstored TypeString supplied by
 * subclasses, and optional links to an upgrade level, a weapon, a medical kit or a steam kit.
 */
using Design.Model.Base;
using Design.Model.Entity.Settings;
using Design.Model.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Modifiers
{
    public abstract class Modifier : DesignEntity
    {
        [NotMapped]
        [ClientExclude]
        public abstract string TypeString { get; }

        [ClientExclude]
        public UpgradeLevel UpgradeLevel { get; set; }

        /// <summary>
        /// Every owner id below is nullable as well, so a modifier may be linked to any of these
        /// owners and nothing here requires one.
        /// </summary>
        [ClientExclude]
        public int? UpgradeLevelId { get; set; }

        [ClientExclude]
        public Design.Model.Entity.Weapon Weapon { get; set; }

        [ClientExclude]
        public int? WeaponId { get; set; }

        [ClientExclude]
        public MedicalKit MedicalKit { get; set; }

        [ClientExclude]
        public int? MedicalKitId { get; set; }

        [ClientExclude]
        public SteamKit SteamKit { get; set; }

        [ClientExclude]
        public int? SteamKitId { get; set; }

        public double Value { get; set; }

        public bool Relative { get; set; }
    }
}
