using System;
using System.Collections.Generic;
using NORLAVEX.Battle.Minimap.Marker;
using Zenject;

namespace NORLAVEX.Battle.Minimap
{
    /// <summary>
    /// The battle minimap; built on Initialize and torn down on Dispose.
    /// </summary>
    public interface IMinimapController : IInitializable, IDisposable
    {
        List<MinimapMarker> KitsMarkers { get; }

        MinimapView MinimapView { get; }

        /// <summary>
        /// Shows the minimap and starts following the local player.
        /// </summary>
        void BattleStart();

        /// <summary>
        /// The player's battle is over: the minimap no longer opens the world map.
        /// </summary>
        void BattleEnd();

        /// <summary>
        /// Shows the map as the world map (true) or as the minimap again, moving it over animTime
        /// seconds.
        /// </summary>
        void SetWorldMapMode(bool status, float animTime);
    }
}
