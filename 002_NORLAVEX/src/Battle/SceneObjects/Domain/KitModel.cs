using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.SceneObjects.Domain
{
    /// <summary>
    /// A medical or steam kit lying in the scene.
    /// </summary>
    public class KitModel : SceneObjectModel
    {
        public KitModel(Kit kit, int containerId)
            : base(kit, kit.DesignId, PickupType.Kit, containerId)
        {
            Type = kit.Type;
        }

        public KitType Type { get; }
    }
}
