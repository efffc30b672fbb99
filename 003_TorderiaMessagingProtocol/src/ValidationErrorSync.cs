/*
 * A message whose whole payload is one text string, written with the writer's string overload and
 * read back with ReadString.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
    public class ValidationErrorSync : NetMessage
    {
        public override MessageId Id => MessageId.ValidationErrorSync;
        public string Text { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(Text);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            Text = reader.ReadString();
        }

        /// <summary>
        /// The cleared text is null rather than an empty string.
        /// </summary>
        protected override void OnClear()
        {
            Text = null;
        }
    }
}
