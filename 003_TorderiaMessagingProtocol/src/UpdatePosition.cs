/*
 * A message with a transform and a velocity and no player id, written as a Transform followed by a
 * Vector2.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
    public class UpdatePosition : NetMessage
    {
        public override MessageId Id => MessageId.UpdatePosition;
        public Transform Transform { get; set; }
        public Vector2 Velocity { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(Transform);
            writer.Write(Velocity);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            Transform = reader.ReadTransform();
            Velocity = reader.ReadVector2();
        }

        /// <summary>
        /// Both fields reset to their Zero values, so a reused instance carries no stale motion.
        /// </summary>
        protected override void OnClear()
        {
            Transform = Transform.Zero;
            Velocity = Vector2.Zero;
        }
    }
}
