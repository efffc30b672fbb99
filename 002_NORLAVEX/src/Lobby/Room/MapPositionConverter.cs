/*
 * Turns a screen point over the map image into a spawn position. The point goes into the image
 * rect's local space, then into pixel coordinates of the mask texture, then through a check that
 * the mask pixel there is white. Only then is it scaled and offset by the spawn config. It returns
 * false if the point cannot be projected onto the rect or if it lands on a non-white pixel.
 */
using UnityEngine;

namespace NORLAVEX.Lobby.Room
{
    public static class MapPositionConverter
    {
        public static bool ConvertScreenPointToMapPoint(MapView map, Texture2D maskTexture, Camera camera, Vector2 position,
            out Vector2 mapPosition)
        {
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(map.MapImageRectTransform, position, camera,
                    out mapPosition))
            {
                return false;
            }

            // Each axis is rebased to the rect's corner and scaled to texture pixels, then clamped
            // to 0..size. Example: rect x -100, width 200, mask width 512, local x 0 gives
            // (0+100)*512/200 = 256.
            var x = Mathf.Clamp(
                (mapPosition.x - map.MapImageRectTransform.rect.x) * maskTexture.width /
                map.MapImageRectTransform.rect.width, 0, maskTexture.width);
            var y = Mathf.Clamp(
                (mapPosition.y - map.MapImageRectTransform.rect.y) * maskTexture.height /
                map.MapImageRectTransform.rect.height, 0, maskTexture.height);
            mapPosition = new Vector2(x, y);

            if (maskTexture.GetPixel(Mathf.RoundToInt(mapPosition.x), Mathf.RoundToInt(mapPosition.y)) != Color.white)
            {
                return false;
            }

            mapPosition = mapPosition * map.SpawnMapConfig.ScaleFactor + map.SpawnMapConfig.Offset;

            return true;
        }
    }
}
