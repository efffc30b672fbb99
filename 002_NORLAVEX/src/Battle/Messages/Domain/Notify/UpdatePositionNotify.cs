/*
 * Notify form of the position update message, adding no members.
 */
using NORLAVEX.Battle.Messages.Domain.Base;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
    public class UpdatePositionNotify : UpdatePositionMessage, IMessageNotify
    {
    }
}
