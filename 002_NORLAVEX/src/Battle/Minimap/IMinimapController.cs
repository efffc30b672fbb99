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

        /// <summary>
        /// Shows the minimap and starts following the local player.
        /// </summary>
        void BattleStart();
    }
}
