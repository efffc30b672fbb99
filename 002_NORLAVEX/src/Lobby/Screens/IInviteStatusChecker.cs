namespace NORLAVEX.Lobby.Screens
{
    /// <summary>
    /// Polls the server for friend invites while the lobby is open.
    /// </summary>
    public interface IInviteStatusChecker
    {
    }
}
