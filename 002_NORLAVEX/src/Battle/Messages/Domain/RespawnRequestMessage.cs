/*
 * A respawn request with no payload; subscribers react to its type alone.
 */
namespace NORLAVEX.Battle.Messages.Domain
{
    public class RespawnRequestMessage : Message
    {
    }
}
