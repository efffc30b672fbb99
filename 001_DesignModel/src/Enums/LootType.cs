/*
 * Five loot grades by order, from Common at 0 to Legendary at 4.
 */
namespace Design.Model.Enums
{
    public enum LootType
    {
        Common,

        Uncommon,

        Rare,

        Epic,

        Legendary
    }
}
