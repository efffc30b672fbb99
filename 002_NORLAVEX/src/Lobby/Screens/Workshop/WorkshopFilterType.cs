/*
 * Workshop filters for head, torso, legs and feet, plus AllDressed and All.
 */
namespace NORLAVEX.Lobby.Screens.Workshop
{
    public enum WorkshopFilterType
    {
        AllDressed,
        Head,
        Torso,
        Legs,
        Feet,
        All,
    }
}
