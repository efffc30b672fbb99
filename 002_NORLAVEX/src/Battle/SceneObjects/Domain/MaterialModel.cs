/*
 * Wraps a protocol Resource as a scene model of pickup type Resource, keeping its resource type
 * beside the shared design id, runtime id and position.
 */
using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.SceneObjects.Domain
{
    /// <summary>
    /// A crafting resource lying in the scene.
    /// </summary>
    public class MaterialModel : SceneObjectModel
    {
        public MaterialModel(Resource resource, int containerId)
            : base(resource, resource.DesignId, PickupType.Resource, containerId)
        {
            Type = resource.Type;
        }

        public ResourceType Type { get; }
    }
}
