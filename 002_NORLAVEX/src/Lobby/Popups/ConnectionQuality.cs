/*
 * Three connection quality levels, ordered from Perfect to Bad.
 */
namespace NORLAVEX.Lobby.Popups
{
    public enum ConnectionQuality
    {
        Perfect,
        Uncomfortable,
        Bad
    }
}
