/*
 * Holds the safe zone's state: whether one exists, three times (announce, activate, finish) and a
 * source and destination Area. The six fields are written and read in the same fixed order, with
 * no base-class data. OnClear sets both areas to Area.Zero and every other field to its default,
 * so a cleared instance has Exists set to false.
 */
using System;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol.Dto
{
    public class Safezone : NetObject
    {
        public bool Exists { get; set; }

        public DateTime AnnounceTime { get; set; }

        public DateTime ActiveAt { get; set; }

        public DateTime FinishAt { get; set; }

        public Area Src { get; set; }

        public Area Dst { get; set; }

        protected override void OnSerialize(IO.TinyNetWriter writer)
        {
            writer.Write(Exists);
            writer.Write(AnnounceTime);
            writer.Write(ActiveAt);
            writer.Write(FinishAt);
            writer.Write(Src);
            writer.Write(Dst);
        }

        protected override void OnDeserialize(IO.TinyNetReader reader)
        {
            Exists = reader.ReadBool();
            AnnounceTime = reader.ReadDateTime();
            ActiveAt = reader.ReadDateTime();
            FinishAt = reader.ReadDateTime();
            Src = reader.ReadArea();
            Dst = reader.ReadArea();
        }

        protected override void OnClear()
        {
            Exists = default;
            AnnounceTime = default;
            ActiveAt = default;
            FinishAt = default;
            Src = Area.Zero;
            Dst = Area.Zero;
        }
    }
}
