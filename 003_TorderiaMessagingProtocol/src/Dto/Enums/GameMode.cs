/*
 * Solo is 0 and Squad is 1, both taken from declaration order.
 */
namespace Torderia.Messaging.Protocol.Dto.Enums
{
    public enum GameMode
    {
        Solo,
        Squad,
    }
}
