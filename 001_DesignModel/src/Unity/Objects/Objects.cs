/*
 * Plain data holders for object placement: an ObjectPreset owns a list of points, each with X, Y
 * and a TierMin to TierMax range, and that list starts empty rather than null.
 */
using System.Collections.Generic;

namespace Design.Model.Unity.Objects
{
    public class ObjectPoint
    {
        public float X { get; set; }
        public float Y { get; set; }
        public int TierMin { get; set; }
        public int TierMax { get; set; }
    }

    public class ObjectPreset
    {
        public ObjectPreset()
        {
            Points = new List<ObjectPoint>();
        }

        public List<ObjectPoint> Points { get; set; }
    }
}
