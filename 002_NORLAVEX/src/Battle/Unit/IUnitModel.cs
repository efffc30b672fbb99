/*
 * Tunable numbers for a battle unit, on top of the destroyable model. Move speed is an attribute
 * parameter that can carry modifiers. Action speed, regeneration, kit bonuses, radar, stealth,
 * hide and detect distances, rotation smoothing and acceleration are plain settable floats. The
 * model also holds booster, outfit and upgrade lists and a spectator-target flag.
 */
using System.Collections.Generic;
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Unit.Attributes;
using NORLAVEX.Network.Domain;

namespace NORLAVEX.Battle.Unit
{
    public interface IUnitModel : IDestroyableModel
    {
        IAttributeParameter MoveSpeed { get; set; }

        float ActionSpeed { get; set; }

        float HealthRegen { get; set; }

        float HealthRegenSpeed { get; set; }

        float MedicalKitBonus { get; set; }

        float SteamKitBonus { get; set; }

        float RadarRange { get; set; }

        float StealthDistance { get; set; }

        float HideDistance { get; set; }

        float DetectDistance { get; set; }

        float RotationSmothTime { get; set; }

        float Acceleration { get; set; }

        IEnumerable<BoosterSlot> Boosters { get; set; }

        IEnumerable<OutfitInfo> Outfits { get; set; }

        IEnumerable<UpgradeInfo> Upgrades { get; set; }

        bool IsSpectatorTarget { get; set; }
    }
}
