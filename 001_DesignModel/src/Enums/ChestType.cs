/*
 * Chest grades Bronze, Silver and Gold, valued 0 to 2 by order.
 */
namespace Design.Model.Enums
{
    public enum ChestType
    {
        Bronze,

        Silver,

        Gold
    }
}
