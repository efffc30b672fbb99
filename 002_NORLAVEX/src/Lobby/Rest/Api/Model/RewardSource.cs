/*
 * Where a reward came from: battle, level-up, first or second battle, or Facebook.
 */
namespace NORLAVEX.Lobby.Rest.Api.Model
{
    public enum RewardSource
    {
        Battle,
        Levelup,
        FirstBattle,
        SecondBattle,
        Facebook
    }
}
