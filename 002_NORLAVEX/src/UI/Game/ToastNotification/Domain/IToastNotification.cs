using UnityEngine;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    /// <summary>
    /// What a toast or kill feed entry shows.
    /// </summary>
    public interface IToastNotification
    {
        string Text { get; }
        Color Color { get; }
        CompareType CompareType { get; }
        string IconPath { get; }
        OverlayIcon OverlayIcon { get; }
    }
}
