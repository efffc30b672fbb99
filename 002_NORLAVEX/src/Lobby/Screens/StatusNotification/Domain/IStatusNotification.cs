namespace NORLAVEX.Lobby.Screens.StatusNotification.Domain
{
    /// <summary>
    /// A lobby status notification; its item view is chosen by its runtime type.
    /// </summary>
    public interface IStatusNotification
    {
    }
}
