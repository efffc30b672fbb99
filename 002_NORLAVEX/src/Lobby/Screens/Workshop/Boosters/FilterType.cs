/*
 * Booster list filters: all, head, torso, belt, or equipped only.
 */
namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public enum FilterType
    {
        All,
        Head,
        Torso,
        Belt,
        Equiped
    }
}
