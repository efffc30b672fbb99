/*
 * Abstract base for messages that carry a chosen position and a rotation vector; Clear zeroes both
 * so a reused instance starts blank.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain
{
    public abstract class SelectPositionMessage : Message
    {
        public Vector3 Position { get; set; }

        public Vector3 Rotation { get; set; }

        public override void Clear()
        {
            base.Clear();
            Position = Vector3.zero;
            Rotation = Vector3.zero;
        }
    }
}
