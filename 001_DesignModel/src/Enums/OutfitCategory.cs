/*
 * Outfit slots Head, Torso, Legs, Feet and Primary, valued 0 to 4.
 */
namespace Design.Model.Enums
{
    public enum OutfitCategory
    {
        Head,

        Torso,

        Legs,

        Feet,

        Primary
    }
}
