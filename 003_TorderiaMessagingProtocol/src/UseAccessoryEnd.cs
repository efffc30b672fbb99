/*
 * A message with four fields, written and read in this order: a runtime id, a Vector2 position, a
 * canceled flag and a float delay.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
    public class UseAccessoryEnd : NetMessage
    {
        public override MessageId Id => MessageId.UseAccessoryEnd;
        public int RuntimeId { get; set; }
        public Vector2 Position { get; set; }
        public bool Canceled { get; set; }
        public float Delay { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(RuntimeId);
            writer.Write(Position);
            writer.Write(Canceled);
            writer.Write(Delay);
        }

        /// <summary>
        /// The four reads match the four writes one for one; a new field has to be added at the
        /// same place on both sides.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            RuntimeId = reader.ReadInt();
            Position = reader.ReadVector2();
            Canceled = reader.ReadBool();
            Delay = reader.ReadFloat();
        }

        /// <summary>
        /// The cleared state is id zero, a zero position, not canceled and zero delay.
        /// </summary>
        protected override void OnClear()
        {
            RuntimeId = 0;
            Position = Vector2.Zero;
            Canceled = false;
            Delay = 0f;
        }
    }
}
