/*
 * Promo code outcomes with explicit values: None is -1, Success is 0, and failures run from 1 to
 * 5.
 */
namespace NORLAVEX.Lobby.Rest.Api
{
    public enum PromoCodeStatus
    {
        None = -1,
        Success = 0,
        NotFound = 1,
        AlreadyExpired = 2,
        AlreadyUsed = 3,
        UsageReached = 4,
        NotRelevant = 5
    }
}
