/*
 * A Container subtype that adds no members or behaviour of its own.
 */
using Torderia.Messaging.Protocol.Dto.Base;

namespace Torderia.Messaging.Protocol.Dto
{
    public class SceneObjects : Container
    {
    }
}
