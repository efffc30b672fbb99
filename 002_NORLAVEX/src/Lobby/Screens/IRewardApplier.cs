/*
 * Declares a single CheckRewards call with no arguments and no result.
 */
namespace NORLAVEX.Lobby.Screens
{
    public interface IRewardApplier
    {
        void CheckRewards();
    }
}
