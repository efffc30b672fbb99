/*
 * Sync form of a position selection that adds the player id, which Clear resets to -1.
 */
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public sealed class SelectPositionSync : SelectPositionMessage, IMessageSync, ISyncId
    {
        public int PlayerId { get; set; }

        public override void Clear()
        {
            base.Clear();
            PlayerId = -1;
        }
    }
}
