/*
 * Declares the factory that builds battle-scene objects: the top-down camera, the weapon pointer,
 * the move direction follower, the teammate marker, the safezone view and its notification, the
 * vignette, and the minimap view, safezone, camera and canvas. Every method takes no arguments
 * except CreateMinimap, which takes the map name.
 */
using NORLAVEX.Battle.Minimap;
using NORLAVEX.Battle.Safezone;
using NORLAVEX.Core.Camera;
using NORLAVEX.Targets.Pointers;
using NORLAVEX.UI.Game;
using NORLAVEX.UI.Screens;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Factory
{
    public interface IBattleFactory
    {
        /// <summary>
        /// Instantiates and inject battleCamera component.
        /// </summary>
        /// <returns> ITopDownCamera </returns>
        ITopDownCamera CreateBattleCamera();

        /// <summary>
        /// Instantiates and inject PointerView component.
        /// </summary>
        /// <returns>IWeaponPointer</returns>
        IWeaponPointer CreatePointer();

        MoveFollower CreateMoveDirection();
        Transform CreateTeammateMarker();
        SafezoneView CreateSafezone();
        MinimapSafezone CreateMinimapSafezone();
        MinimapView CreateMinimap(string mapName);
        Camera CreateMinimapCamera();
        Canvas CreateMinimapCanvas();
        Vignette CreateVignette();
        SafezoneNotification CreateSafezoneNotification();
    }
}
