/*
 * Grenade accessory data: throw distance, two gravity coefficients, damage and radius, all floats,
 * added to AccessoryObject.
 */
using Design.Model.Json;

namespace Design.Model.Entity.Accessories
{
    public class Grenade : AccessoryObject
    {
        public float ThrowDistance { get; set; }

        public float GravityCoef { get; set; }

        public float DistanceGravityCoef { get; set; }

        public float Damage { get; set; }

        public float Radius { get; set; }
    }
}
