using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Battle.Screens
{
    /// <summary>
    /// Full-screen battle map, opened from a minimap click in the notification layer and closed
    /// like any window.
    /// </summary>
    public class WorldMapPresenter : WindowPresenter
    {
    }
}
