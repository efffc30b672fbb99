/*
 * Lists booster kinds by body slot; Unknown is first, so it is the default value.
 */
namespace NORLAVEX.Lobby.Boosters
{
    public enum BoosterType
    {
        Unknown,
        Head,
        Torso,
        Belt
    }
}
