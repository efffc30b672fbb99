/*
 * Redeems a promo code string without callbacks or a result.
 */
namespace NORLAVEX.Lobby.Services
{
    public interface IPromoService
    {
        void Use(string code);
    }
}
