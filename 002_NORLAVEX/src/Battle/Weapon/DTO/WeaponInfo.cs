using Design.Model.Unity.Attributes;
using NORLAVEX.Battle.Unit.Attributes;

namespace NORLAVEX.Battle.Weapon.DTO
{
    /// <summary>
    /// A weapon sent with a created player: ids, charged rounds, attributes and the active flag.
    /// </summary>
    public class WeaponInfo : IWeaponInfo
    {
        public WeaponInfo(int runtimeId, int designId, int chargedAmmo, WeaponAttributes attributes, bool active)
        {
            RuntimeId = runtimeId;
            DesignId = designId;
            ChargedAmmo = chargedAmmo;
            Attributes = attributes;
            Active = active;
        }

        public int RuntimeId { get; }

        public int DesignId { get; }

        public int ChargedAmmo { get; }

        public WeaponAttributes Attributes { get; }

        public bool Active { get; }
    }
}
