/*
 * Its single member, Explosive, is 0, also an unset field's default.
 */
namespace Design.Model.Enums
{
    public enum InteractiveObjectTierItemType
    {
        Explosive
    }
}
