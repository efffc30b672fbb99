/*
 * Sync form of a team guide message that adds the player id, which Clear resets to -1.
 */
using NORLAVEX.Battle.Messages.Domain.Base;
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public sealed class GuideTeamSync : GuideTeam, IMessageSync, ISyncId
    {
        public int PlayerId { get; set; }

        public override void Clear()
        {
            base.Clear();
            PlayerId = -1;
        }
    }
}
