namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// Represents event of making in-game purchases.
    /// Purchases of in-game items with soft or real currency without checkout throug any payment system.
    /// </summary>
    public interface IBusinessEvent : IStatisticEvent
    {
        /// <summary>
        /// Real currency isocode EX: USD, EUR, GBP.
        /// </summary>
        string Currency { get; set; }
        
        /// <summary>
        /// Amount of soft or real currency.
        /// </summary>
        float CurrencyAmount { get; set; }
        
        /// <summary>
        /// Amount of real money that player spend on wal.
        /// </summary>
        float UsdCurrencyAmount { get; set; }
        
        /// <summary>
        /// Amount of product that was bought. For example - 50 bullets.
        /// </summary>
        float GameAmount { get; set; }
        
        /// <summary>
        /// Internal payment system transaction id.
        /// </summary>
        string InternalTransactionId { get; set; }
        
        /// <summary>
        /// In-game item id.
        /// </summary>
        string ItemId { get; set; }
    }
}
