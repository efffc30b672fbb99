/*
 * Notify message with no payload; its type alone carries the meaning.
 */
using NORLAVEX.Battle.Messages.Domain.Base;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
    public sealed class SuicideNotify : Message, IMessageNotify
    {
    }
}
