/*
 * Notify message naming the team id for a bet, cleared to -1.
 */
namespace NORLAVEX.Battle.Messages.Domain.Notify
{
    public class BetTeamNotify : Message, IMessageNotify
    {
        public override void Clear()
        {
            base.Clear();

            TeamId = -1;
        }

        public int TeamId { get; set; }
    }
}
