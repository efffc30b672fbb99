/*
 * Carries a position, body rotation and velocity update; Clear zeroes all three so a recycled
 * instance holds no stale motion.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain
{
    public class UpdatePositionMessage : Message
    {
        public Vector3 Position { get; set; }

        public Vector3 BodyRotation { get; set; }

        public Vector3 Velocity { get; set; }

        public override void Clear()
        {
            base.Clear();
            Position = Vector3.zero;
            BodyRotation = Vector3.zero;
            Velocity = Vector3.zero;
        }
    }
}
