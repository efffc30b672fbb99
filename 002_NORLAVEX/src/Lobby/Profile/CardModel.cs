/*
 * Immutable holder of a card's integer Id, set at construction.
 */
namespace NORLAVEX.Lobby.Profile
{
    public sealed class CardModel : ICardModel
    {
        public CardModel(int id)
        {
            Id = id;
        }

        public int Id { get; }
    }
}
