/*
 * Only Material exists, with value 0, which Resource writes as one byte.
 */
namespace Torderia.Messaging.Protocol.Dto.Enums
{
    public enum ResourceType
    {
        Material
    }
}
