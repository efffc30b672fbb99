using JetBrains.Annotations;
using NORLAVEX.Battle.Minimap;
using NORLAVEX.Core.ZenjectUi.Presenters;
using Zenject;

namespace NORLAVEX.Battle.Screens
{
    /// <summary>
    /// Full-screen battle map, opened from a minimap click in the notification layer and closed
    /// like any window; while it is open the minimap shows as the world map.
    /// </summary>
    public class WorldMapPresenter : WindowPresenter
    {
        /// <summary>
        /// Seconds the minimap takes to move to the middle of the screen and back.
        /// </summary>
        private const float AnimTime = 0.3f;

        [Inject, UsedImplicitly] private readonly IMinimapController _minimapController;

        protected override void OnStart()
        {
            base.OnStart();
            _minimapController.SetWorldMapMode(true, AnimTime);
        }

        protected override void OnDestroy()
        {
            _minimapController.SetWorldMapMode(false, AnimTime);
            base.OnDestroy();
        }
    }
}
