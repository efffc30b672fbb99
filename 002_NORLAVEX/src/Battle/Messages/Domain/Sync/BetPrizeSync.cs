/*
 * Sync message for a prize: material ids plus soft, hard and token amounts. The id list is created
 * once, and Clear empties it in place rather than replacing it.
 */
using System.Collections.Generic;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class BetPrizeSync : Message, IMessageSync
    {
        public BetPrizeSync()
        {
            MaterialIds = new List<int>();
        }

        public List<int> MaterialIds { get; }

        public int Soft { get; set; }

        public int Hard { get; set; }

        public int Tokens { get; set; }

        public override void Clear()
        {
            base.Clear();
            MaterialIds.Clear();
        }
    }
}
