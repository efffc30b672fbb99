/*
 * Returns one battle tip string per call, chosen at random.
 */
namespace NORLAVEX.Lobby.Services
{
    public interface ITipsAndTricksService
    {
        string GetRandomBattleTipAndTricks();
    }
}
