using Torderia.Messaging.Protocol.Dto.Enums;
using UnityEngine;

namespace NORLAVEX.Battle.SceneObjects
{
    /// <summary>
    /// An item lying in the battle scene or in a box: what it is (design id and pickup type), the
    /// runtime id the server knows it by, where it lies and the container (scene or box) holding it.
    /// </summary>
    public interface ISceneObjectModel
    {
        int DesignId { get; }

        int RuntimeId { get; }

        PickupType RuntimeType { get; }

        Vector3 Position { get; }

        int ContainerId { get; }
    }
}
