/*
 * Reasons a universal popup can show: a new version, a country or device block, or maintenance.
 */
namespace NORLAVEX.Lobby.Popups.Universal
{
    public enum UniversalPopupType
    {
        NewVersion,
        BlockByCountry,
        Maintenance,
        BlockByDevice
    }
}
