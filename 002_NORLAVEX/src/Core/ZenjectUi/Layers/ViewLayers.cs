namespace NORLAVEX.Core.ZenjectUi.Layers
{
    /// <summary>
    /// The order matters; the inline note says the notification layer must come first.
    /// </summary>
    public enum ViewLayers
    {
        NotificationLayer, // should be first in hierarch
        ScreenLayer,
        PopupLayer,
        HudLayer,
        TopLayer,
        TutorialLayer,
        DebugLayer,
    }
}
