/*
 * Extends the UpdatePosition layout with a leading player id: the id, then the Transform, then the
 * Vector2 velocity, read back in the same order.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
    public class UpdatePositionSync : NetMessage
    {
        public override MessageId Id => MessageId.UpdatePositionSync;
        public int PlayerId { get; set; }
        public Transform Transform { get; set; }
        public Vector2 Velocity { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(PlayerId);
            writer.Write(Transform);
            writer.Write(Velocity);
        }

        /// <summary>
        /// The id must come first here; otherwise the transform read would start at the wrong
        /// offset.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            PlayerId = reader.ReadInt();
            Transform = reader.ReadTransform();
            Velocity = reader.ReadVector2();
        }

        /// <summary>
        /// Resets to player zero with a zero transform and a zero velocity.
        /// </summary>
        protected override void OnClear()
        {
            PlayerId = 0;
            Transform = Transform.Zero;
            Velocity = Vector2.Zero;
        }
    }
}
