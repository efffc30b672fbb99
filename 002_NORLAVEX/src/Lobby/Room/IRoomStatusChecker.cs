namespace NORLAVEX.Lobby.Room
{
    /// <summary>
    /// Polls the status of the entered room until its battle starts or the room fails.
    /// </summary>
    public interface IRoomStatusChecker
    {
    }
}
