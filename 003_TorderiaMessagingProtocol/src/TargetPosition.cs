/*
 * A message naming a single target by integer id. That id is the whole body, written and read as
 * one int, and clearing sets it to zero.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
    public class TargetPosition : NetMessage
    {
        public override MessageId Id => MessageId.TargetPosition;
        public int TargetId { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(TargetId);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            TargetId = reader.ReadInt();
        }

        protected override void OnClear()
        {
            TargetId = 0;
        }
    }
}
