using System;

namespace Braredex.Tracker.Client.Dto
{
    /// <summary>
    /// A real-money purchase: Amount in the currency named by CurrencyIsoCode, GoldAmount of
    /// in-game currency granted for it.
    /// </summary>
    public sealed class TrackerDepositDto
    {
        public DateTime Time { get; set; }

        public string CurrencyIsoCode { get; set; }

        public float Amount { get; set; }

        public float GoldAmount { get; set; }

        public string InternalId { get; set; }

        public string TransactionId { get; set; }
    }
}
