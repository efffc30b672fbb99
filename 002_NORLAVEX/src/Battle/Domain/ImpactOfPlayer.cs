/*
 * Describes a death caused by another unit through the killer's id, controller and weapon id, plus
 * the weapon category.
 */
using Design.Model.Enums;
using NORLAVEX.Battle.Destroyable;

namespace NORLAVEX.Battle.Domain
{
    public class ImpactOfPlayer : IImpactOfDeath
    {
        public int KillerId { get; set; }
        public int KillerWeaponId { get; set; }
        public IDestroyableController Killer { get; set; }
        public WeaponCategory WeaponCategory { get; set; }
    }
}
