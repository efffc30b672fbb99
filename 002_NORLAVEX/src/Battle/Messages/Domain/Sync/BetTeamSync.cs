/*
 * Sync message pairing a player id with a team id; Clear sets both to -1.
 */
namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class BetTeamSync : Message, IMessageSync
    {
        public int PlayerId { get; set; }

        public int TeamId { get; set; }

        public override void Clear()
        {
            base.Clear();
            PlayerId = -1;
            TeamId = -1;
        }
    }
}
