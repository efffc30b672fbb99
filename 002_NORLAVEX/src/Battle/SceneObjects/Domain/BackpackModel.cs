/*
 * Model of a backpack lying in the scene: its design id and the Backpack pickup type.
 */
using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.SceneObjects.Domain
{
    public class BackpackModel : SceneObjectModel
    {
        public BackpackModel(Backpack backpack, int containerId)
            : base(backpack, backpack.DesignId, PickupType.Backpack, containerId)
        {
        }
    }
}
