/*
 * A message pairing a target id with a two-dimensional position, sent in that order as an int and
 * a Vector2.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
    public class TargetPositionSync : NetMessage
    {
        public override MessageId Id => MessageId.TargetPositionSync;
        public int TargetId { get; set; }
        public Vector2 Position { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(TargetId);
            writer.Write(Position);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            TargetId = reader.ReadInt();
            // The read order matches the write order: id first, then the vector.
            Position = reader.ReadVector2();
        }

        protected override void OnClear()
        {
            TargetId = 0;
            // A cleared message points at target zero and the zero vector.
            Position = Vector2.Zero;
        }
    }
}
