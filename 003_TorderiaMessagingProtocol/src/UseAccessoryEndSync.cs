/*
 * Carries UseAccessoryEnd's four fields behind a leading player id, so the layout is int, int,
 * Vector2, bool, float.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
    public class UseAccessoryEndSync : NetMessage
    {
        public override MessageId Id => MessageId.UseAccessoryEndSync;
        public int PlayerId { get; set; }
        public int RuntimeId { get; set; }
        public Vector2 Position { get; set; }
        public bool Canceled { get; set; }
        public float Delay { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(PlayerId);
            writer.Write(RuntimeId);
            writer.Write(Position);
            writer.Write(Canceled);
            writer.Write(Delay);
        }

        /// <summary>
        /// Reads in the exact write order. The bool sits between the vector and the float, so a
        /// misplaced read would misinterpret the float's bytes.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            PlayerId = reader.ReadInt();
            RuntimeId = reader.ReadInt();
            Position = reader.ReadVector2();
            Canceled = reader.ReadBool();
            Delay = reader.ReadFloat();
        }

        /// <summary>
        /// Every field returns to its zero or false default.
        /// </summary>
        protected override void OnClear()
        {
            PlayerId = 0;
            RuntimeId = 0;
            Position = Vector2.Zero;
            Canceled = false;
            Delay = 0f;
        }
    }
}
