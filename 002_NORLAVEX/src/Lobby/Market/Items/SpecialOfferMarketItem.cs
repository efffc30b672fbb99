using Design.Model.Complex;

namespace NORLAVEX.Lobby.Market.Items
{
    /// <summary>
    /// A special offer (Id is the design offer), paid in the store under ProductId; UserOfferId is
    /// the character's own offer that the server knows.
    /// </summary>
    public sealed class SpecialOfferMarketItem : MarketItem
    {
        public SpecialOfferMarketItem(string userOfferId, int id, Price price, string productId) : base(id, price)
        {
            UserOfferId = userOfferId;
            ProductId = productId;
        }

        public string UserOfferId { get; }

        public string ProductId { get; }
    }
}
