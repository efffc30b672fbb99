/*
 * Records which player and weapon produced an impact as three integers, serialized in a fixed
 * order on top of NetObject. It also serves as the base of ImpactOfInteractiveObject.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol.Dto
{
    public class ImpactOfPlayer : NetObject
    {
        public int PlayerRuntimeId { get; set; }
        public int WeaponDesignId { get; set; }
        public int WeaponCategory { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(PlayerRuntimeId);
            writer.Write(WeaponDesignId);
            writer.Write(WeaponCategory);
        }

        /// <summary>
        /// The read order must mirror OnSerialize; the subclass relies on it too, because it reads
        /// its own field first and then calls this.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            PlayerRuntimeId = reader.ReadInt();
            WeaponDesignId = reader.ReadInt();
            WeaponCategory = reader.ReadInt();
        }

        protected override void OnClear()
        {
            PlayerRuntimeId = 0;
            WeaponDesignId = 0;
            WeaponCategory = 0;
        }
    }
}
