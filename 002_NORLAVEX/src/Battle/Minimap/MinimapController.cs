/*
 * Drives the battle minimap. It builds the map view from the battle factory, keeps the view
 * centred on the followed unit each frame, and switches between a masked corner minimap and a
 * scaled full world map. Pickup markers live in two lists, shown markers and pending containers,
 * and each update moves at most one item between them as the followed unit comes within or goes
 * beyond 50 world units. Nearby shots become either edge pointers or on-map markers, taken from
 * pools and deduplicated by angle or by position. Initialize must run before BattleStart, which
 * sets the followed unit and starts updates; Dispose releases the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Core;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Minimap.Marker;
using NORLAVEX.Battle.Minimap.Pointer;
using Design.Model;
using Design.Model.Base;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.Screens;
using NORLAVEX.Battle.Safezone;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Core.Extensions;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Room;
using NORLAVEX.Pool;
using NORLAVEX.Terrain;
using UnityEngine;
using Zenject;
using static NORLAVEX.Core.ZenjectUi.Layers.ViewLayers;
using Component = UnityEngine.Component;

namespace NORLAVEX.Battle.Minimap
{
    public class MinimapController : IMinimapController
    {
        /// <summary>
        /// Compared against a squared distance, so 2500 means a radius of 50 world units, measured
        /// in 3D from the followed unit.
        /// </summary>
        protected const int MarkersVisibleDistance = 2500;
        /// <summary>
        /// These are squared-distance limits for shot feedback: 900 and 64 correspond to 30 and 8
        /// world units.
        /// </summary>
        private const int MaxMinimapViewDistance = 900;
        private const int MinMinimapViewDistance = 64;
        /// <summary>
        /// In degrees; a new shot pointer that is closer than this to an active one is dropped.
        /// </summary>
        private const int MinShootPointerAngleDiff = 20;
        /// <summary>
        /// Squared, so a shot marker closer than 2 world units to an active one is dropped.
        /// </summary>
        private const int MinShootMarkerDistance = 4;

        /// <summary>
        /// Raised at the end of SetWorldMapMode, with true when the world map is shown.
        /// </summary>
        public event Action<bool> MapModeChanged;

        [Inject, UsedImplicitly] private readonly IUpdateSubscriber _updateSubscriber;
        [Inject, UsedImplicitly] private readonly IBattleFactory _battleFactory;
        [Inject, UsedImplicitly] private readonly IBattleManager _battleManager;
        [Inject, UsedImplicitly] private readonly SafezoneManager _safezoneManager;
        [Inject, UsedImplicitly] private readonly MinimapShootPointersPool _minimapShootPointersPool;
        [Inject, UsedImplicitly] private readonly ShootMarkersPool _shootMarkersPool;
        [Inject, UsedImplicitly] private readonly MinimapMarkerPool _minimapMarkerPool;
        [Inject, UsedImplicitly] private readonly ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private readonly ISceneObjectManager _sceneObjectManager;
        [Inject, UsedImplicitly] private readonly IRoomModel _roomModel;
        [Inject, UsedImplicitly] private readonly IMessageSubscriber _messageSubscriber;
        [Inject, UsedImplicitly] private readonly UnitIdMapper _unitIdMapper;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private MinimapView _minimapView;
        
        private RectTransform _minimapRectTransform;
        private Canvas _minimapCanvas;
        private Camera _minimapCamera;
        

        /// <summary>
        /// Width of the map rect after InitializeSize, in map-local units (the terrain width in
        /// metres); used to offset the world map.
        /// </summary>
        private float _minimapSize;
        /// <summary>
        /// Inverse of the view Scale on each axis, so items parented under the scaled map keep
        /// their on-screen size; with the default scale of 3.75 this is about 0.267.
        /// </summary>
        private Vector2 _itemsScaleValue;
        private bool _worldMapMode;
        /// <summary>
        /// Captured at creation as the position the map tweens back to when it leaves world map
        /// mode.
        /// </summary>
        private Vector2 _anchoredMinimapPosition;

        private Vector2 _centerMinimapPosition;
        /// <summary>
        /// Until BattleStart sets this, spawned scene objects are only queued, because no unit is
        /// followed yet.
        /// </summary>
        private bool _isBattleStart;

        /// <summary>
        /// Angles in degrees of the shot pointers now shown; each one is removed by the pointer's
        /// hide callback.
        /// </summary>
        private readonly List<float> _activeShootPointers = new List<float>();
        /// <summary>
        /// World x/z positions of the shot markers now shown.
        /// </summary>
        private readonly List<Vector2> _activeShootMarkers = new List<Vector2>();
        /// <summary>
        /// Markers shown on the map for scene objects within range.
        /// </summary>
        private readonly List<MinimapMarker> _kitsMarkers = new List<MinimapMarker>();
        /// <summary>
        /// Scene object containers that have no marker yet, either because they spawned before
        /// battle start or because they are out of range; CheckUnactiveMarkers promotes them.
        /// </summary>
        private readonly List<SceneObjectContainer> _sceneObjectContainers = new List<SceneObjectContainer>();
        /// <summary>
        /// Unit the map follows; set to the player at battle start and replaced when spectating.
        /// </summary>
        private IUnitController _unitController;
        public List<MinimapMarker> KitsMarkers => _kitsMarkers;
        public MinimapView MinimapView => _minimapView;
        public Canvas MinimapCanvas => _minimapCanvas;
        public Camera MinimapCamera => _minimapCamera;

        protected MinimapMarkerPool MinimapMarkerPool => _minimapMarkerPool;
        protected UnitIdMapper UnitIdMapper => _unitIdMapper;
        /// <summary>
        /// Scale the view takes in world map mode, read from the current MapView config.
        /// </summary>
        protected float WorldMapItemsScale => _minimapView.MapView.WorldMapConfig.ScaleFactor;
        protected Vector2 ItemsScaleValue => _itemsScaleValue;
        protected IUnitController UnitController => _unitController;
        protected bool WorldMapMode => _worldMapMode;

        /// <summary>
        /// Builds and hides the map, then subscribes to safezone, shot, scene object and spectate
        /// events; the update loop does not start until BattleStart.
        /// </summary>
        public void Initialize()
        {
            CreateMiniMap();
            _minimapView.gameObject.SetActive(false); // disable minimap static images

            _safezoneManager.ShowSafezonePointer += OnShowSafezonePointer;
            _safezoneManager.HideSafezonePointer += OnHideSafezonePointer;
            _battleManager.WeaponShootEvent += OnWeaponShootEvent;
            _signalBus.Subscribe<PickupSceneObjectSignal>(OnPickupSceneObject);
            _signalBus.Subscribe<SpawnSceneObjectSignal>(OnSpawnSceneObject);
            _messageSubscriber.Subscribe<SpectatePlayerSync>(OnSpectatePlayerSync);
        }

        /// <summary>
        /// Order matters here: _unitController must be set before OnUpdate is subscribed, because
        /// every update reads it.
        /// </summary>
        public virtual void BattleStart()
        {
            _isBattleStart = true;
            _minimapView?.gameObject.SetActive(true);
            
            _unitController = _battleManager.PlayerUnitController;
            _updateSubscriber.UpdateEvent += OnUpdate;
        }

        /// <summary>
        /// Only stops taps on the minimap from opening the world map; update and event
        /// subscriptions stay until Dispose.
        /// </summary>
        public void BattleEnd()
        {
            _minimapView?.TouchButton.onClick.RemoveListener(OnMinimapClick);
        }

        /// <summary>
        /// OnBattleFinish detaches the update loop and the safezone and shot handlers before the
        /// remaining subscriptions are released.
        /// </summary>
        public void Dispose()
        {
            OnBattleFinish();
            _minimapView.TouchButton.onClick.RemoveListener(OnMinimapClick);
            _signalBus.TryUnsubscribe<PickupSceneObjectSignal>(OnPickupSceneObject);
            _signalBus.TryUnsubscribe<SpawnSceneObjectSignal>(OnSpawnSceneObject);
            _messageSubscriber.Unsubscribe<SpectatePlayerSync>(OnSpectatePlayerSync);
        }

        /// <summary>
        /// Switches between the corner minimap and the world map. It tweens the map's anchored
        /// position over animTime and moves the objects container between the mask and the render
        /// canvas.
        /// </summary>
        public virtual void SetWorldMapMode(bool status, float animTime)
        {
            _worldMapMode = status;
            _minimapView.TransformToWorldMap(_worldMapMode);

            // set minimap state
            if (_worldMapMode)
            {
                MapView.Config worldMapConfig = _minimapView.MapView.WorldMapConfig;

                // Negative half of the map's scaled width, used on both axes (plus the config
                // offset) to shift the scaled map; for example, width 1024 at scale 3.75 gives
                // -1920.
                float halfOfScaledSize = -_minimapSize * _minimapView.Scale * 0.5f;
                _minimapView.MapTransform.localPosition = new Vector2(halfOfScaledSize, halfOfScaledSize) + worldMapConfig.Offset;

                // Taps are ignored while the world map is open, and the raised sorting order draws
                // it above canvases with a lower order.
                _minimapView.TouchButton.enabled = false;
                _minimapView.GetComponent<Canvas>().sortingOrder = 4;
                // The marker moves onto the map itself and keeps its world pose; its local
                // position is then the unit's world x/z, because map-local coordinates match world
                // x/z.
                _minimapView.PlayerMarker.transform.SetParent(_minimapView.MapTransform, true);
                _minimapView.PlayerMarker.transform.localPosition =
                    new Vector2(_unitController.View.MoveTransform.position.x, _unitController.View.MoveTransform.position.z);
                _minimapView.PlayerMarker.transform.SetAsLastSibling();
                // Yaw is negated because a positive UI z rotation turns counter-clockwise, while a
                // positive yaw turns clockwise seen from above.
                _minimapView.PlayerMarker.PointerTransform.rotation =
                    Quaternion.Euler(new Vector3(0, 0, -_unitController.View.BodyTransform.rotation.eulerAngles.y));
                _minimapView.transform.localScale = new Vector2(worldMapConfig.ScaleFactor, worldMapConfig.ScaleFactor);;
                // Cancels the map Scale so the marker is not enlarged along with the map.
                _minimapView.PlayerMarker.transform.localScale = _itemsScaleValue;

                RectTransform parentRectTrans = _minimapView.transform.parent.GetComponent<RectTransform>();
                // Negative half of the parent's size, which is the anchored position the map
                // tweens to.
                _centerMinimapPosition = new Vector2(parentRectTrans.rect.width / -2f, parentRectTrans.rect.height / -2f);

                _minimapRectTransform.DOAnchorPos(_centerMinimapPosition, animTime).OnComplete(OnScaleWorldMapComplete);

                // Returns the objects container under the mask and turns off the render camera, so
                // the objects are drawn directly in the UI.
                SetMinimapToGUICanvas();
            }
            else
            {
                _minimapView.TouchButton.enabled = true;
                _minimapView.GetComponent<Canvas>().sortingOrder = 2;
                // Puts the marker back under the objects container at its origin, where OnUpdate's
                // map offset keeps it over the followed unit.
                _minimapView.PlayerMarker.transform.SetParent(_minimapView.MinimapMask.MapObjectsContainer.transform, false);
                _minimapView.PlayerMarker.transform.SetAsLastSibling();
                _minimapView.PlayerMarker.transform.localScale = Vector3.one;
                _minimapView.PlayerMarker.transform.localPosition = Vector3.zero;

                _minimapRectTransform.DOAnchorPos(_anchoredMinimapPosition, animTime).OnComplete(OnScaleWorldMapComplete);

                _minimapView.transform.localScale = Vector3.one;

                // Moves the objects container onto the render canvas so the minimap camera draws
                // it into the mask's render texture.
                SetMinimapToRTCanvas();
            }

            MapModeChanged?.Invoke(status);
        }

        /// <summary>
        /// Runs every frame. In minimap mode the map moves while the player marker stays still; in
        /// world map mode the map stays still and the marker moves. Marker ranges are then
        /// re-evaluated.
        /// </summary>
        protected virtual void OnUpdate(float f)
        {
            // update map
            if (!_worldMapMode)
            {
                // The map slides opposite to the unit's x/z times Scale, so the unit stays at the
                // centre; for example, a unit at (10, 20) with scale 3.75 puts the map at (-37.5,
                // -75).
                _minimapView.MapTransform.localPosition =
                    new Vector2(_unitController.View.MoveTransform.position.x, _unitController.View.MoveTransform.position.z) *
                    -_minimapView.Scale;
            }
            else
            {
                _minimapView.PlayerMarker.transform.localPosition =
                    new Vector2(_unitController.View.MoveTransform.position.x, _unitController.View.MoveTransform.position.z);
            }

            _minimapView.PlayerMarker.PointerTransform.rotation =
                Quaternion.Euler(new Vector3(0, 0, -_unitController.View.BodyTransform.rotation.eulerAngles.y));

            // Each call moves at most one marker or container, so a batch of range changes is
            // spread over several frames.
            CheckActiveMarkers();
            CheckUnactiveMarkers();
        }

        /// <summary>
        /// Uses the full 3D squared distance, so height also counts; returns true within 50 units.
        /// </summary>
        protected virtual bool IsCanShowMarker(Vector3 markerPosition)
        {
            return Vector3.SqrMagnitude(_unitController.View.MoveTransform.position - markerPosition) <= MarkersVisibleDistance;
        }

        /// <summary>
        /// Only replaces the followed unit; the next update recentres the map and re-evaluates
        /// marker ranges around the new unit.
        /// </summary>
        protected virtual void SpectatePlayer(IUnitController unitController)
        {
            _unitController = unitController;
        }

        /// <summary>
        /// Runs when the map tween finishes: kit markers ease over 0.2 s to a scale of 0.4 on the
        /// world map, or back to the inverse map scale on the minimap.
        /// </summary>
        private void OnScaleWorldMapComplete()
        {
            float scale = _worldMapMode ? 0.4f : _itemsScaleValue.x;

            for (int i = 0; i < _kitsMarkers.Count; i++)
            {
                _kitsMarkers[i].transform.DOScale(scale, 0.2f);
            }
        }

        /// <summary>
        /// Before battle start every spawned container is queued; after it, a container is shown at
        /// once if in range and queued otherwise.
        /// </summary>
        private void OnSpawnSceneObject(SpawnSceneObjectSignal spawnSceneObjectSignal)
        {
            SceneObjectContainer container = spawnSceneObjectSignal.SceneObjectContainer;

            if (_isBattleStart)
            {
                CheckSceneObject(container, true);
            }
            else
            {
                _sceneObjectContainers.Add(container);
            }
        }

        /// <summary>
        /// isSpawn tells whether the container is new (queue it if out of range) or already queued
        /// (remove it from the queue once it is shown).
        /// </summary>
        private void CheckSceneObject(SceneObjectContainer container, bool isSpawn)
        {
            if (IsCanShowMarker(container.Model.Position))
            {
                if (!isSpawn)
                {
                    _sceneObjectContainers.Remove(container);
                }

                SpawnMarker(container);
            }
            else
            {
                if (isSpawn)
                {
                    _sceneObjectContainers.Add(container);
                }
            }
        }

        /// <summary>
        /// Returns early when a marker with the same runtime id and model type is already shown, so
        /// repeated spawns or promotions do not add a second marker.
        /// </summary>
        private void SpawnMarker(SceneObjectContainer container)
        {
            for (int i = 0; i < _kitsMarkers.Count; i++)
            {
                if (_kitsMarkers[i].SceneObjectModel.RuntimeId == container.Model.RuntimeId &&
                    container.Model.GetType() == _kitsMarkers[i].SceneObjectModel.GetType())
                {
                    return;
                }

                if (container.Model.ContainerId != _sceneObjectManager.SceneContainerId)
                {
                    return;
                }
            }

            MinimapMarker marker = _minimapMarkerPool.Spawn();
            marker.transform.SetParent(_minimapView.MapTransform, true);
            // On the world map markers use a fixed scale of 0.4, matching OnScaleWorldMapComplete;
            // on the minimap they cancel the map Scale.
            marker.transform.localScale = _worldMapMode ? new Vector2(0.4f, 0.4f) : _itemsScaleValue;
            marker.InitModel(container);
            // The object's yaw is negated into a UI z rotation, as for the player marker.
            marker.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -container.transform.rotation.eulerAngles.y));
            marker.transform.localPosition = new Vector2(container.transform.position.x, container.transform.position.z);
            _kitsMarkers.Add(marker);
        }

        /// <summary>
        /// Drops the shown marker and any queued container that match the picked-up object by
        /// runtime id and model type; the first match in each list ends that search.
        /// </summary>
        private void OnPickupSceneObject(PickupSceneObjectSignal pickupSceneObjectSignal)
        {
            SceneObjectContainer container = pickupSceneObjectSignal.SceneObjectContainer;

            for (int i = 0; i < _kitsMarkers.Count; i++)
            {
                if (_kitsMarkers[i] != null
                    && _kitsMarkers[i].gameObject != null
                    && _kitsMarkers[i].SceneObjectModel.RuntimeId == container.Model.RuntimeId
                    && container.Model.GetType() == _kitsMarkers[i].SceneObjectModel.GetType())
                {
                    _kitsMarkers[i].Deactivate();
                    _kitsMarkers.Remove(_kitsMarkers[i]);
                    break;
                }
            }

            for (int i = 0; i < _sceneObjectContainers.Count; i++)
            {
                if (_sceneObjectContainers[i].Model.RuntimeId == container.Model.RuntimeId
                    && container.Model.GetType() == _sceneObjectContainers[i].Model.GetType())
                {
                    _sceneObjectContainers.Remove(_sceneObjectContainers[i]);
                    return;
                }
            }
        }

        /// <summary>
        /// Builds the view for the room's map, falling back to a fixed asset name when the room has
        /// none. It sizes the map to the terrain in metres and connects the render camera to the
        /// mask's render texture.
        /// </summary>
        private void CreateMiniMap()
        {
            Debug.DebugBreak();

            _minimapView = _battleFactory.CreateMinimap(_roomModel.Map.Value != null
                                                            ? _roomModel.Map.Value.AssetName
                                                            : "Tutorial_release");
            _minimapRectTransform = _minimapView.GetComponent<RectTransform>();
            _minimapView.gameObject.SetActive(false); // disable minimap static images

            // Terrain size in metres; for example, 512 tiles at 2 metres per tile gives 1024,
            // which also becomes _minimapSize below.
            _minimapView.InitializeSize(MobileTerrain.Instance.Width * MobileTerrain.Instance.MetersPerTile, MobileTerrain.Instance.Height * MobileTerrain.Instance.MetersPerTile);
            _minimapView.PlayerMarker.SetWorldMapMode(false);
            _minimapSize = _minimapView.MapTransform.GetWidth();
            // Read here, before any tween moves it, as the position to return to from the world
            // map.
            _anchoredMinimapPosition = _minimapRectTransform.anchoredPosition;
            float inverseMapScale = 1 / _minimapView.Scale;
            // Built as a Vector3 but stored as a Vector2, so only x and y are kept.
            _itemsScaleValue = new Vector3(inverseMapScale, inverseMapScale, inverseMapScale);
            MinimapSafezone minimapSafezone = _battleFactory.CreateMinimapSafezone();

            // The safezone overlay sits at the map origin, unscaled, so it shares map-local
            // coordinates and is sized to the full map width.
            minimapSafezone.transform.SetParent(_minimapView.MapTransform, false);
            minimapSafezone.transform.localPosition = Vector3.zero;
            minimapSafezone.transform.localScale = Vector3.one;
            minimapSafezone.SetSize(_minimapSize);

            _minimapView.TouchButton.onClick.AddListener(OnMinimapClick);
            
            _minimapCanvas = _battleFactory.CreateMinimapCanvas();
            _minimapCamera = _battleFactory.CreateMinimapCamera();
            // The render texture is created in MinimapRenderer.Awake, so the renderer must already
            // be awake here; the camera and canvas stay off until SetMinimapToRTCanvas enables
            // them.
            _minimapCamera.targetTexture = _minimapView.MinimapMask.MapRenderer.RenderTarget;
            _minimapCanvas.worldCamera = _minimapCamera;
            _minimapCamera.gameObject.SetActive(false);
            _minimapCanvas.gameObject.SetActive(false);
            
            // Saved before the container leaves the mask, so it can be returned to its pose there
            // when switching to the world map.
            storedMinimapPosition = _minimapView.MinimapMask.MapObjectsContainer.transform.localPosition;
            storedMinimapRotation = _minimapView.MinimapMask.MapObjectsContainer.transform.localRotation;

            // Sets up the minimap state and reparents the objects container to the render canvas.
            SetWorldMapMode(false, 0);

            Debug.DebugBreak();
        }

        Vector3 storedMinimapPosition;
        Quaternion storedMinimapRotation;
        
        private void SetMinimapToGUICanvas()
        {
            _minimapView.MinimapMask.MapObjectsContainer.transform.SetParent(_minimapView.MinimapMask.transform);
            _minimapView.MinimapMask.MapObjectsContainer.transform.localPosition = storedMinimapPosition;
            _minimapView.MinimapMask.MapObjectsContainer.transform.localScale = Vector3.one;
            _minimapView.MinimapMask.MapObjectsContainer.transform.localRotation = storedMinimapRotation;

            _minimapCamera.gameObject.SetActive(false);
            _minimapCanvas.gameObject.SetActive(false);
        }

        /// <summary>
        /// In minimap mode the container sits at the render canvas origin at 1.5 scale, and the
        /// minimap camera draws it into the texture that the mask displays.
        /// </summary>
        private void SetMinimapToRTCanvas()
        {
            _minimapView.MinimapMask.MapObjectsContainer.transform.SetParent(MinimapCanvas.transform);
            _minimapView.MinimapMask.MapObjectsContainer.transform.localPosition = Vector3.zero;
            _minimapView.MinimapMask.MapObjectsContainer.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            _minimapView.MinimapMask.MapObjectsContainer.transform.localRotation = Quaternion.identity;

            _minimapCamera.gameObject.SetActive(true);
            _minimapCanvas.gameObject.SetActive(true);
        }
        
        private void OnMinimapClick()
        {
            // A tap on the minimap opens the world map presenter on the notification layer.
            _viewFacade.OpenView<WorldMapPresenter>(NotificationLayer, null, true);
        }

        /// <summary>
        /// Detaches the per-frame update and the safezone and shot handlers; called from Dispose.
        /// </summary>
        private void OnBattleFinish()
        {
            _updateSubscriber.UpdateEvent -= OnUpdate;
            {
                _safezoneManager.ShowSafezonePointer -= OnShowSafezonePointer;
                _safezoneManager.HideSafezonePointer -= OnHideSafezonePointer;
                _battleManager.WeaponShootEvent -= OnWeaponShootEvent;
            }
        }

        private void OnHideSafezonePointer()
        {
            _minimapView.MinimapSafezonePointer?.Hide();
        }

        private void OnShowSafezonePointer(float distanceTo, float angle)
        {
            // The angle is applied as the pointer's z rotation.
            _minimapView.MinimapSafezonePointer.Show(distanceTo, new Vector3(0f, 0f, angle));
        }

        /// <summary>
        /// Ignored on the world map. The squared distance picks the feedback: an edge pointer
        /// between 64 and 900 (8 to 30 units), a marker on the map up to 64, and nothing beyond
        /// 900. For example, a shot 20 units away gives 400 and a pointer; one 5 units away gives
        /// 25 and a marker.
        /// </summary>
        private void OnWeaponShootEvent(Vector3 shooterPosition)
        {
            if (_worldMapMode)
            {
                return;
            }

            Vector3 fromPlayerToEnemy = shooterPosition - _unitController.View.MoveTransform.position;
            float squareDistance = Vector3.SqrMagnitude(fromPlayerToEnemy);

            if (squareDistance < MaxMinimapViewDistance && squareDistance > MinMinimapViewDistance)
            {
                AddShootPointer(shooterPosition);
            }
            else if (squareDistance <= MinMinimapViewDistance)
            {
                AddShootMarker(shooterPosition);
            }
        }

        private void AddShootPointer(Vector3 shooterPosition)
        {
            Vector3 fromPlayerToEnemy = shooterPosition - _unitController.View.MoveTransform.position;
            // Direction angle in degrees on the x/z plane, in the range -180 to 180, measured from
            // +x toward +z.
            float angle = Mathf.Atan2(fromPlayerToEnemy.z, fromPlayerToEnemy.x) * Mathf.Rad2Deg;

            // A pointer within 20 degrees of an active one is skipped, so a burst from one
            // direction shows only one pointer.
            if (_activeShootPointers.Any(t => Mathf.Abs(t - angle) < MinShootPointerAngleDiff))
            {
                return;
            }

            _activeShootPointers.Add(angle);

            MinimapShootPointer minimapShootPointer = _minimapShootPointersPool.Spawn();

            // Pooled pointers are set up only once; the hide callback hooked here frees the angle
            // slot when the pointer hides.
            if (!minimapShootPointer.IsInit)
            {
                minimapShootPointer.transform.SetParent(_minimapView.transform, false);
                minimapShootPointer.transform.localScale = Vector3.one;
                minimapShootPointer.OnHide += OnShootPointerHide;
            }

            // Draws the pointer above the view's other children.
            minimapShootPointer.transform.SetAsLastSibling();
            minimapShootPointer.Show(new Vector3(0, 0, angle));
        }

        private void OnShootMarkerHide(Vector2 position)
        {
            _activeShootMarkers.Remove(position);
        }

        private void AddShootMarker(Vector3 shooterPosition)
        {
            // Shot marker positions are in map-local units, which equal world x/z.
            Vector2 pos = new Vector2(shooterPosition.x, shooterPosition.z);

            // Skips a shot within 2 units of an active marker.
            if (_activeShootMarkers.Any(t => Vector3.SqrMagnitude(t - pos) < MinShootMarkerDistance))
            {
                return;
            }

            _activeShootMarkers.Add(pos);

            ShootMarker shootMarker = _shootMarkersPool.Spawn();

            // First-time setup for a pooled marker: it is parented to the scaled map and given the
            // hide callback that frees its position.
            if (!shootMarker.IsInit)
            {
                shootMarker.transform.SetParent(_minimapView.MapTransform, false);
                shootMarker.OnHide += OnShootMarkerHide;
            }

            // Reset on every spawn so the marker cancels the current map Scale.
            shootMarker.transform.localScale = _itemsScaleValue;
            shootMarker.transform.SetAsLastSibling();
            shootMarker.Show(pos);
        }

        private void OnShootPointerHide(float angle)
        {
            _activeShootPointers.Remove(angle);
        }

        /// <summary>
        /// Moves the first out-of-range marker back to the pending list and releases it; the break
        /// limits this to one marker per frame and stops iterating a list that has just changed.
        /// </summary>
        private void CheckActiveMarkers()
        {
            for (int i = 0; i < _kitsMarkers.Count; i++)
            {
                if (!IsCanShowMarker(_kitsMarkers[i].SceneObjectModel.Position))
                {
                    _sceneObjectContainers.Add(_kitsMarkers[i].SceneObjectContainer);
                    _kitsMarkers[i].Deactivate();
                    _kitsMarkers.Remove(_kitsMarkers[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// Promotes the first pending container that has come into range to a marker, at most one
        /// per frame.
        /// </summary>
        private void CheckUnactiveMarkers()
        {
            for (int i = 0; i < _sceneObjectContainers.Count; i++)
            {
                if (IsCanShowMarker(_sceneObjectContainers[i].Model.Position))
                {
                    SpawnMarker(_sceneObjectContainers[i]);
                    _sceneObjectContainers.Remove(_sceneObjectContainers[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// Looks up the unit for the synced target id and follows it.
        /// </summary>
        private void OnSpectatePlayerSync(SpectatePlayerSync spectatePlayerSync)
        {
            SpectatePlayer(_unitIdMapper.GetItem(spectatePlayerSync.TargetId));
        }
    }
}
