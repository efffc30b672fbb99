/*
 * A message whose only field is a runtime id, sent as a single integer and zeroed on Clear.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
    public class UseAccessoryBegin : NetMessage
    {
        public override MessageId Id => MessageId.UseAccessoryBegin;
        public int RuntimeId { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(RuntimeId);
        }

        /// <summary>
        /// Reads back the same single int that OnSerialize wrote, so nothing else may be added on
        /// one side only.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            RuntimeId = reader.ReadInt();
        }

        protected override void OnClear()
        {
            RuntimeId = 0;
        }
    }
}
