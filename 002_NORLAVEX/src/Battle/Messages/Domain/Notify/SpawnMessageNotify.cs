/*
 * Notify form of the spawn message, adding no members.
 */
namespace NORLAVEX.Battle.Messages.Domain.Notify
{
    public class SpawnMessageNotify : SpawnMessage, IMessageNotify
    {
    }
}
