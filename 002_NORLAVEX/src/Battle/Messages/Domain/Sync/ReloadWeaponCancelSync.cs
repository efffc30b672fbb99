/*
 * Sync message marking a cancelled reload for a player; Clear resets the id to -1.
 */
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public sealed class ReloadWeaponCancelSync : Message, IMessageSync, ISyncId
    {
        public int PlayerId { get; set; }

        public override void Clear()
        {
            base.Clear();
            PlayerId = -1;
        }
    }
}
