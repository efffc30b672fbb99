using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Lobby.Screens.Workshop
{
    /// <summary>
    /// The workshop screen (outfits, upgrades, boosters, materials), opened from the lobby's craft
    /// button and the character. Its tabs come with the workshop jobs.
    /// </summary>
    public sealed class WorkshopPresenter : WindowPresenter
    {
    }
}
