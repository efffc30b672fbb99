/*
 * Handles left clicks on the spawn map and does the reverse mapping for markers. A click goes
 * through MapPositionConverter, which checks it against the mask texture and turns it into a map
 * position. That position is written to the room model's SpawnPoint. The selector then plays a
 * sound, shakes the map image and raises OnSelectPosition with the click's local point in the map
 * rect. GetLocalPoint maps a world spawn position back to that same local space, so markers can be
 * placed.
 */
using System;
using DG.Tweening;
using SolmeVex.Audio;
using NORLAVEX.Core.ZenjectUi;
using UnityEngine;

namespace NORLAVEX.Lobby.Room
{
    public class MapSpawnPointSelector : MonoBehaviour
    {
        /// <summary>
        /// The argument is the click's position local to the map's own RectTransform, not a world
        /// or texture position.
        /// </summary>
        public event Action<Vector2> OnSelectPosition;

        private IRoomModel _roomModel;

        private ViewManager _viewManager;
        private MapView _map;
        private Texture2D _maskTexture;

        /// <summary>
        /// Must run before the first click, because Update uses _map, _viewManager and _maskTexture
        /// without checks. The map is reparented under this object, keeping its local layout, and
        /// the mask sprite's texture is cached for the pixel tests.
        /// </summary>
        public void Initialize(IRoomModel roomModel, ViewManager viewManager, MapView mapView)
        {
            _roomModel = roomModel;
            _viewManager = viewManager;
            _map = mapView;

            _map.transform.SetParent(transform, false);
            _maskTexture = _map.Mask.sprite.texture;
        }

        /// <summary>
        /// Reverses the converter. It removes the offset and divides by the scale factor to get
        /// mask pixels, using world z as map y. Pixels become image-local coordinates, then world,
        /// then screen through the GUI camera, then local to the map rect.
        /// </summary>
        public Vector3 GetLocalPoint(Vector3 spawnPosition)
        {
            var charPosOnMap = (spawnPosition - new Vector3(_map.SpawnMapConfig.Offset.x, 0, _map.SpawnMapConfig.Offset.y)) /
                            _map.SpawnMapConfig.ScaleFactor;
            var localPosX = CalculateLocalCursor(charPosOnMap.x, _map.MapImageRectTransform.rect.x, _maskTexture.width,
                _map.MapImageRectTransform.rect.width);
            var localPosY = CalculateLocalCursor(charPosOnMap.z, _map.MapImageRectTransform.rect.y, _maskTexture.height,
                _map.MapImageRectTransform.rect.height);

            var globalMapImageClick = (Vector2) _map.MapImageRectTransform.TransformPoint(new Vector2(localPosX, localPosY));
            var positionInScreen = (Vector2) _viewManager.GuiCamera.WorldToScreenPoint(globalMapImageClick);

            RectTransformUtility.ScreenPointToLocalPointInRectangle(_map.RectTransform,
                positionInScreen, _viewManager.GuiCamera, out var localPositionInScreen);
            return localPositionInScreen;
        }

        private float CalculateLocalCursor(float localPosAxis, float mapImageRectAxis, float masTextureSizeSide,
            float mapImageSizeSide)
        {
            // Inverse of the converter's pixel formula. Example: pixel 256, image width 200,
            // texture width 512, rect x -100 gives (256*200 + -100*512)/512 = 0.
            return (localPosAxis * mapImageSizeSide + mapImageRectAxis * masTextureSizeSide) / masTextureSizeSide;
        }

        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                CheckClickPosition(Input.mousePosition);
            }
        }

        private void CheckClickPosition(Vector2 position)
        {
            if (!MapPositionConverter.ConvertScreenPointToMapPoint(_map, _maskTexture, _viewManager.GuiCamera, position,
                out var mapPosition)) return;

            // Map y becomes world z, and height is fixed at 0.
            _roomModel.SpawnPoint.Value = new Vector3(mapPosition.x, 0, mapPosition.y);
            SetSpawnPointer(position);
        }

        private void SetSpawnPointer(Vector2 position)
        {
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_map.RectTransform,
                position, _viewManager.GuiCamera, out var localPosition))
            {
                AudioManager.Play("spawnpoint_select_success");
                // Stops any running tween on the image so repeated clicks do not stack shakes.
                _map.MapImageRectTransform.DOKill();
                _map.MapImageRectTransform.DOShakeRotation(.1f, 5).SetDelay(.3f);
                OnSelectPosition?.Invoke(localPosition);
            }
        }
    }
}
