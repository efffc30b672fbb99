/*
 * Abstract base that holds what a toast view reads: text, color, compare type, icon path and an
 * optional overlay. Only subclasses can set these values.
 */
using UnityEngine;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public abstract class ToastNotification : IToastNotification
    {
        protected ToastNotification()
        {
            // Color starts as black until a subclass constructor replaces it.
            Color = Color.black;
        }

        public string Text { get; protected set; }
        public Color Color { get; protected set; }
        public CompareType CompareType { get; protected set; }
        public string IconPath { get; protected set; }
        public OverlayIcon OverlayIcon { get; protected set; }
    }
}
