/*
 * Base for receipt-based store bundles: holds the bundle id, receipt, internal and store
 * transaction ids, original price and currency, and transaction status.
 */
namespace NORLAVEX.Lobby.Services.Stores.Domain
{
    public abstract class MarketBundleModel : IBundleModel
    {
        public int Id { get; set; }
        public string Receipt { get; set; }
        public string InternalTransactionId { get; set; }
        public string TransactionId { get; set; }
        public double OriginalAmount { get; set; }
        public string OriginalCurrency { get; set; }
        public TransactionStatus TransactionStatus { get; set; }   
    }
}
