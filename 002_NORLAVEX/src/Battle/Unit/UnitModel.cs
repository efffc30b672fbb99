/*
 * Holds a unit's gameplay parameters on top of the destroyable health model, covering movement,
 * regeneration, detection distances, kit bonuses and the equipped boosters, outfits and upgrades.
 * The constructor seeds a move speed of 8 and empty collections, and marks the instance as a unit.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Unit.Attributes;
using NORLAVEX.Network.Domain;


namespace NORLAVEX.Battle.Unit
{
    public class UnitModel : DestroyableModel, IUnitModel
    {
        /// <summary>
        /// The health goes to the base model. Each collection starts empty rather than null, so
        /// callers can enumerate them before anything is assigned.
        /// </summary>
        public UnitModel(float health) : base(health)
        {
            MoveSpeed = new AttributeParameter(8f);
            Boosters = new List<BoosterSlot>();
            Outfits = new List<NORLAVEX.Attributes.OutfitInfo>();
            Upgrades = new List<NORLAVEX.Attributes.UpgradeInfo>();

            IsUnit = true;
        }

        public IAttributeParameter MoveSpeed { get; set; }
        public float ActionSpeed { get; set; }
        public float HealthRegen { get; set; }
        public float HealthRegenSpeed { get; set; }
        public float MedicalKitBonus { get; set; }
        public float SteamKitBonus { get; set; }
        public float RadarRange { get; set; }
        public float StealthDistance { get; set; }
        public float HideDistance { get; set; }
        public float DetectDistance { get; set; }
        public float RotationSmothTime { get; set; }
        public float Acceleration { get; set; }

        public IEnumerable<BoosterSlot> Boosters { get; set; }
        public IEnumerable<NORLAVEX.Attributes.OutfitInfo> Outfits { get; set; }
        public IEnumerable<NORLAVEX.Attributes.UpgradeInfo> Upgrades { get; set; }
        public bool IsSpectatorTarget { get; set; }
        public float ImmortalTime { get; set; }
    }
}
