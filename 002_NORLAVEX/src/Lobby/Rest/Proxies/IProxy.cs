namespace NORLAVEX.Lobby.Rest.Proxies
{
    /// <summary>
    /// Marker of the REST proxies: each wraps one route group of the game server.
    /// </summary>
    public interface IProxy
    {
    }
}
