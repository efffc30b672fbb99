/*
 * Stores the fields every scene item shares, set once in the constructor and read-only afterwards.
 * Derived models pass a protocol object, and the base turns that object's runtime id and transform
 * into these values.
 */
using Torderia.Messaging.Protocol.Dto.Enums;
using UnityEngine;

namespace NORLAVEX.Battle.SceneObjects
{
    /// <summary>
    /// Base of the scene item models; a protocol object's 2D position (x, y) lies on the ground
    /// plane at (x, 0, y).
    /// </summary>
    public abstract class SceneObjectModel : ISceneObjectModel
    {
        protected SceneObjectModel(int runtimeId, int designId, PickupType runtimeType, Vector3 position, int containerId)
        {
            RuntimeId = runtimeId;
            DesignId = designId;
            RuntimeType = runtimeType;
            Position = position;
            ContainerId = containerId;
        }

        /// <summary>
        /// Each derived model passes the design id from its own DTO, while the runtime id and
        /// position come from the shared base object.
        /// </summary>
        protected SceneObjectModel(Torderia.Messaging.Protocol.Dto.Base.GameObject dto, int designId, PickupType runtimeType, int containerId)
            : this(dto.RuntimeId, designId, runtimeType, ToPosition(dto.Transform), containerId)
        {
        }

        public int DesignId { get; }
        public int RuntimeId { get; }
        public PickupType RuntimeType { get; }
        public Vector3 Position { get; }
        public int ContainerId { get; }

        private static Vector3 ToPosition(Torderia.Messaging.Protocol.Dto.Simple.Transform transform)
        {
            return new Vector3(transform.Position.X, 0f, transform.Position.Y);
        }
    }
}
