/*
 * Like Suicide, it writes and reads nothing of its own; the SuicideSync MessageId is all it
 * carries.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
    public class SuicideSync : NetMessage
    {
        public override MessageId Id => MessageId.SuicideSync;

        protected override void OnSerialize(TinyNetWriter writer)
        {
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
        }

        protected override void OnClear()
        {
        }
    }
}
