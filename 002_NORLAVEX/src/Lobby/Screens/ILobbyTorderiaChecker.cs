namespace NORLAVEX.Lobby.Screens
{
    /// <summary>
    /// Polls the status of the player's running battle while the lobby is open.
    /// </summary>
    public interface ILobbyTorderiaChecker
    {
    }
}
