/*
 * Notify message naming the player id a bet targets, cleared to -1.
 */
namespace NORLAVEX.Battle.Messages.Domain.Notify
{
    public class BetPlayerNotify : Message, IMessageNotify
    {
        public override void Clear()
        {
            base.Clear();

            TargetId = -1;
        }

        public int TargetId { get; set; }
    }
}
