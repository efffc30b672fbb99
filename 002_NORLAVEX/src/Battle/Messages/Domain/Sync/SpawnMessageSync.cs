/*
 * Sync form of the spawn message, adding no members.
 */
namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class SpawnMessageSync : SpawnMessage, IMessageSync
    {
    }
}
