/*
 * Six rotation slots, A to F, valued 0 to 5 by order.
 */
namespace Design.Model.Enums
{
    public enum LootRotation
    {
        A,

        B,

        C,

        D,

        E,

        F
    }
}
