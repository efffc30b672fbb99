/*
 * Box kinds are numbered by declaration order, so reordering the members changes their values.
 */
namespace Torderia.Messaging.Protocol.Dto.Enums
{
    public enum BoxType
    {
        Loot,
        Death,
        Small,
    }
}
