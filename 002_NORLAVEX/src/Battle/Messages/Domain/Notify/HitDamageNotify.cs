
/*
 * Notify form of the damage message, with no extra fields or reset.
 */
namespace NORLAVEX.Battle.Messages.Domain.Notify
{
    public class HitDamageNotify : DealDamageMessage, IMessageNotify
    {
    }
}
