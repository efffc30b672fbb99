/*
 * The timing and damage values of one ordered safe zone step for a map, all held as plain integers
 * whose units this type does not fix.
 */
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class SafeZoneStepConfig : DesignEntity
    {
        public Map Map { get; set; }
        public int MapId { get; set; }

        public int Order { get; set; }
        public int AnnounceTime { get; set; }
        public int ActivationTime { get; set; }
        public int FinishTime { get; set; }
        public int Damage { get; set; }
        public int DamageInterval { get; set; }
    }
}
