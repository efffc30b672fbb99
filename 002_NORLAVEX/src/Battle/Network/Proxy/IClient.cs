using UniRx;

namespace NORLAVEX.Battle.Network.Proxy
{
    /// <summary>
    /// The battle connection as the game sees it: the latest ping, in milliseconds.
    /// </summary>
    public interface IClient
    {
        ReactiveProperty<int> Ping { get; }
    }
}
