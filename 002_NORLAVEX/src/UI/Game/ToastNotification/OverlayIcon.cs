/*
 * Immutable settings for an icon drawn over a notification icon: a resource path, plus a position
 * and size given as fractions of the parent's size.
 */
using UnityEngine;

namespace NORLAVEX.UI.Game.ToastNotification
{
    public struct OverlayIcon
    {
        /// <summary>
        /// Defaults to offset (0,0) and the full parent size (1,1).
        /// </summary>
        public OverlayIcon(string iconPath) : this(iconPath, new Vector2(0, 0), new Vector2(1, 1))
        {
        }

        public OverlayIcon(string iconPath, Vector2 relativePosition, Vector2 relativeSize)
        {
            IconPath = iconPath;
            RelativePosition = relativePosition;
            RelativeSize = relativeSize;
        }

        #region Properties

        public string IconPath { get; }

        public Vector2 RelativePosition { get; }
        
        public Vector2 RelativeSize { get; }

        #endregion
    }
}
