namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// A real-money purchase went through: CurrencyAmount in the currency with ISO code Currency,
    /// GameAmount of in-game currency granted for item ItemId; ExternalTransactionId is the store's id.
    /// </summary>
    public sealed class CompleteTransactionEvent : StatisticEvent
    {
        public string Currency { get; set; }

        public float CurrencyAmount { get; set; }

        public float GameAmount { get; set; }

        public string ItemId { get; set; }

        public string ExternalTransactionId { get; set; }
    }
}
