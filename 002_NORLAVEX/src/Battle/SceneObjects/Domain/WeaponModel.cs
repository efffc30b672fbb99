using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.SceneObjects.Domain
{
    /// <summary>
    /// A weapon lying in the scene, with the rounds left in its magazine.
    /// </summary>
    public class WeaponModel : SceneObjectModel
    {
        public WeaponModel(Torderia.Messaging.Protocol.Dto.Weapon weapon, int containerId)
            : base(weapon, weapon.DesignId, PickupType.Weapon, containerId)
        {
            ChargedAmmo = weapon.ChargedAmmo;
        }

        public int ChargedAmmo { get; }
    }
}
