/*
 * Plain data shapes for a safe zone: a SafeZone holds a UseGlobal flag and a list of steps that
 * starts empty rather than null. Each step carries an order, a centre and radius, announce,
 * activation and finish times, and damage with its interval.
 */
using System.Collections.Generic;

namespace Design.Model.Unity
{
    public class SafeZone
    {
        public SafeZone()
        {
            Steps = new List<SafeZoneStep>();
        }

        public bool UseGlobal { get; set; }
        public List<SafeZoneStep> Steps { get; set; }
    }

    public class SafeZoneStep
    {
        public int Order { get; set; }

        public float X { get; set; }
        public float Y { get; set; }
        public float Radius { get; set; }

        public int AnnounceTime { get; set; }
        public int ActivationTime { get; set; }
        public int FinishTime { get; set; }

        public int Damage { get; set; }
        public int DamageInterval { get; set; }
    }
}
