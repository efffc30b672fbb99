/*
 * Sync message for a player kill: the kill model, the player id and a place. Clear resets the
 * numbers to -1 and drops the model.
 */
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class PlayerKilledSync : Message, IMessageSync, ISyncId
    {
        public PlayerKilledModel PlayerKilledModel { get; set; }
        public int PlayerId { get; set; }

        public int Place { get; set; }

        public override void Clear()
        {
            base.Clear();
            PlayerId = -1;
            Place = -1;
            PlayerKilledModel = null;
        }
    }
}
