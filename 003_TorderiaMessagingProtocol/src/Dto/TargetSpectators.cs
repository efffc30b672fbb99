/*
 * Pairs a player id with a spectator count, which are written and read as two ints in that order.
 * OnClear sets both to zero, and no base-class data is carried.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Base;

namespace Torderia.Messaging.Protocol.Dto
{
    public class TargetSpectators : NetObject
    {
        public int PlayerId { get; set; }
        public int Count { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(PlayerId);
            writer.Write(Count);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            PlayerId = reader.ReadInt();
            Count = reader.ReadInt();
        }

        protected override void OnClear()
        {
            PlayerId = default;
            Count = default;
        }
    }
}
