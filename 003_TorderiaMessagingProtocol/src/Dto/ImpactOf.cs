/*
 * Describes what caused an impact: a kind tag plus three detail objects, for a player, a danger
 * zone and an interactive object. All three detail objects are written and read after the tag
 * whatever the tag holds, so the layout is the same whichever kind is set.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace Torderia.Messaging.Protocol.Dto
{
    public class ImpactOf : NetObject
    {
        public ImpactType ImpactType { get; set; }
        public ImpactOfPlayer ImpactOfPlayer { get; } = new ImpactOfPlayer();
        public ImpactOfDangerZone ImpactOfDangerZone { get; } = new ImpactOfDangerZone();
        public ImpactOfInteractiveObject ImpactOfInteractiveObject { get; } = new ImpactOfInteractiveObject();

        protected override void OnSerialize(TinyNetWriter writer)
        {
            // The tag is narrowed to one byte and must fit in 0 to 255.
            writer.Write((byte)ImpactType);

            ImpactOfPlayer.Serialize(writer);
            ImpactOfDangerZone.Serialize(writer);
            ImpactOfInteractiveObject.Serialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            // Reads the tag first, then the three details in the same order they were written.
            ImpactType = (ImpactType)reader.ReadByte();

            ImpactOfPlayer.Deserialize(reader);
            ImpactOfDangerZone.Deserialize(reader);
            ImpactOfInteractiveObject.Deserialize(reader);
        }

        protected override void OnClear()
        {
            ImpactType = ImpactType.None;

            ImpactOfPlayer.Clear();
            ImpactOfDangerZone.Clear();
            ImpactOfInteractiveObject.Clear();
        }
    }
}
