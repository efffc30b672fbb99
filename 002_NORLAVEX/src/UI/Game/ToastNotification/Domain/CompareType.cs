namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    /// <summary>
    /// How a picked-up item compares with the one it replaced; None shows no arrow.
    /// </summary>
    public enum CompareType
    {
        None,
        Better,
        Worse
    }
}
