/*
 * Model of an accessory lying in the scene: its design id and the Accessory pickup type.
 */
using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.SceneObjects.Domain
{
    public class AccessoryModel : SceneObjectModel
    {
        public AccessoryModel(Accessory accessory, int containerId)
            : base(accessory, accessory.DesignId, PickupType.Accessory, containerId)
        {
        }
    }
}
