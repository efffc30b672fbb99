/*
 * Ties a map, by MapId, to a safe zone configuration kept as one raw Json string.
 */
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class SafeZoneConfig : DesignEntity
    {
        public Map Map { get; set; }
        public int MapId { get; set; }

        public string Json { get; set; }
    }
}
