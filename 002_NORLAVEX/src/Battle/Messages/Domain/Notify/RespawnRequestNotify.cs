/*
 * Notify form of the respawn request message, adding nothing to it.
 */
using NORLAVEX.Battle.Messages.Domain.Base;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
    public class RespawnRequestNotify : RespawnRequestMessage, IMessageNotify
    {
    }
}
