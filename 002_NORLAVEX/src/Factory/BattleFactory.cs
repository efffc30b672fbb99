/*
 * Builds the battle scene's camera, pointers, safezone, minimap pieces, vignette and safezone
 * notification from Resources prefabs. Most of them go through the Zenject container so their
 * components receive injection; the battle camera and the teammate marker are plain clones through
 * BaseFactory. The UI pieces are placed relative to the view manager's current canvas, so a canvas
 * must exist before those methods run.
 */
using NORLAVEX.Battle.Minimap;
using NORLAVEX.Battle.Safezone;
using NORLAVEX.Core.Camera;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Factory;
using NORLAVEX.Targets.Pointers;
using NORLAVEX.UI;
using NORLAVEX.UI.Game;
using NORLAVEX.UI.Screens;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Factory
{
    public class BattleFactory : BaseFactory, IBattleFactory
    {
        /// <summary>
        /// Resource paths are joined by plain concatenation, e.g. PointerPath + PointerName gives
        /// "Weapon/Pointers/WeaponPointer" and PrefabPath + Safezone gives
        /// "Prefabs/Battle/Safezone".
        /// </summary>
        private const string PointerPath = "Weapon/Pointers/";
        private const string PrefabPath = "Prefabs/";

        private const string BattleCamera = "Battle/BattleCamera";
        private const string MoveDirection = "MoveDirection";
        private const string PointerName = "WeaponPointer";

        //PrefabName 
        private const string Safezone = "Battle/Safezone";
        private const string MinimapSafezone = "Battle/MinimapSafezone";
        private const string Minimap = "Battle/Minimap";
        private const string MinimapCamera = "Battle/MinimapCamera";
        private const string MinimapCanvas = "Battle/MinimapCanvas";
        private const string Vignette = "Battle/Vignette";

        [Inject] private readonly DiContainer _container;
        [Inject] private readonly IViewManager _viewManager;
        [Inject] private readonly ViewFactory _viewFactory;
        [Inject] private readonly MapsFactory _mapsFactory;

        private const string TeammateMarkerPath = "Units/TeammateMarker";
        
        public ITopDownCamera CreateBattleCamera()
        {
            return Instantiate<TopDownCamera>(PrefabPath + BattleCamera);
        }

        public IWeaponPointer CreatePointer()
        { 
            return _container.InstantiatePrefabResourceForComponent<WeaponPointer>(PointerPath + PointerName);
        }

        public MoveFollower CreateMoveDirection()
        {
            return _container.InstantiatePrefabResourceForComponent<MoveFollower>(PointerPath + MoveDirection);
        }

        public Transform CreateTeammateMarker()
        {
            // There is no PrefabPath prefix here: it loads "Units/TeammateMarker" as a Transform
            // and clones it without injection.
            return Instantiate<Transform>(TeammateMarkerPath);
        }

        public SafezoneView CreateSafezone()
        {
            return _container.InstantiatePrefabResourceForComponent<SafezoneView>(PrefabPath + Safezone);
        }

        public MinimapSafezone CreateMinimapSafezone()
        {
           return _container.InstantiatePrefabResourceForComponent<MinimapSafezone>(PrefabPath + MinimapSafezone);
        }

        public MinimapView CreateMinimap(string mapName)
        {
            // The minimap is parented under the current canvas and its scale is then reset to one;
            // the map view inside it comes from MapsFactory, keyed by mapName.
            var minimap = _container.InstantiatePrefabResourceForComponent<MinimapView>(PrefabPath + Minimap, _viewManager.CurrentCanvas.transform);
            minimap.transform.localScale = Vector3.one;
            minimap.SetMap(_mapsFactory.CreateMap(mapName));
            return minimap;
        }

        public Camera CreateMinimapCamera()
        {
            // The camera is parented to the canvas's parent, so it sits beside the canvas rather
            // than inside it, and it is centred at local zero.
            var camera = _container.InstantiatePrefabResourceForComponent<Camera>(PrefabPath + MinimapCamera, _viewManager.CurrentCanvas.transform.parent.transform);
            camera.transform.localScale = Vector3.one;
            camera.transform.localPosition = Vector3.zero;
            return camera;
        }

        public Canvas CreateMinimapCanvas()
        {
            // The canvas has the same parent as the minimap camera, which makes it a sibling of
            // the current canvas.
            var canvas = _container.InstantiatePrefabResourceForComponent<Canvas>(PrefabPath + MinimapCanvas, _viewManager.CurrentCanvas.transform.parent.transform);
            canvas.transform.localScale = Vector3.one;
            return canvas;
        }

        public Vignette CreateVignette()
        {
            // The vignette sits inside the current canvas, with its scale reset to one.
            var vignette = _container.InstantiatePrefabResourceForComponent<Vignette>(PrefabPath + Vignette, _viewManager.CurrentCanvas.transform);
            vignette.transform.localScale = Vector3.one;
            return vignette;
        }

        public SafezoneNotification CreateSafezoneNotification()
        {
            var notification = _viewFactory.CreateView<SafezoneNotification>();
            // Passing false keeps the view's local layout instead of its world position, and
            // making it the first sibling makes Unity UI draw it beneath the canvas's other
            // children.
            notification.transform.SetParent(_viewManager.CurrentCanvas.transform,false);
            notification.transform.SetAsFirstSibling();
            return notification;
        }
    }
}
