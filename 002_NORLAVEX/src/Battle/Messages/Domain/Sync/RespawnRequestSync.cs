/*
 * Sync form of the respawn request; it adds no data of its own.
 */
namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class RespawnRequestSync : RespawnRequestMessage, IMessageSync
    {
    }
}
