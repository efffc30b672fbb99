using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.SceneObjects.Domain
{
    /// <summary>
    /// Rounds of one ammo design lying as one item.
    /// </summary>
    public class AmmoModel : SceneObjectModel
    {
        public AmmoModel(Ammo ammo, int containerId)
            : base(ammo, ammo.DesignId, PickupType.Ammo, containerId)
        {
            Count = ammo.Count;
        }

        public int Count { get; }
    }
}
