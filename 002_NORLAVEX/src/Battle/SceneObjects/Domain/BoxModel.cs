using System.Collections.Generic;
using Torderia.Messaging.Protocol.Dto.Enums;
using UnityEngine;

namespace NORLAVEX.Battle.SceneObjects.Domain
{
    /// <summary>
    /// A box in the scene (loot or a dead player's drop); its items have its runtime id as their
    /// container id. A box is no pickup itself, so its pickup type is None.
    /// </summary>
    public class BoxModel : SceneObjectModel
    {
        public BoxModel(int runtimeId, Vector3 position, BoxType type, bool opened, int containerId)
            : base(runtimeId, 0, PickupType.None, position, containerId)
        {
            Type = type;
            Opened = opened;
        }

        public BoxType Type { get; }

        public bool Opened { get; set; }

        /// <summary>
        /// The items lying in the box.
        /// </summary>
        public List<ISceneObjectModel> Content { get; } = new List<ISceneObjectModel>();
    }
}
