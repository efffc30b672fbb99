/*
 * Extends the player impact details with the interactive object's design. That design is written
 * before the inherited player, weapon design and weapon category integers.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol.Dto
{
    public class ImpactOfInteractiveObject : ImpactOfPlayer
    {
        public int ObjectDesignId { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(ObjectDesignId);

            base.OnSerialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            ObjectDesignId = reader.ReadInt();

            base.OnDeserialize(reader);
        }

        /// <summary>
        /// Resets its own field, then the three inherited ones.
        /// </summary>
        protected override void OnClear()
        {
            ObjectDesignId = 0;

            base.OnClear();
        }
    }
}
