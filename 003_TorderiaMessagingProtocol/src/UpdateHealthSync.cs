/*
 * A message reporting one player's health as two plain integers: the player id, then the health.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
    public class UpdateHealthSync : NetMessage
    {
        public override MessageId Id => MessageId.UpdateHealthSync;
        public int PlayerId { get; set; }
        public int Health { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(PlayerId);
            writer.Write(Health);
        }

        /// <summary>
        /// The player id is read first because OnSerialize writes it first; reversing either side
        /// would silently swap the two numbers.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            PlayerId = reader.ReadInt();
            Health = reader.ReadInt();
        }

        protected override void OnClear()
        {
            PlayerId = 0;
            Health = 0;
        }
    }
}
