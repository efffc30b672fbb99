using UniRx;

namespace NORLAVEX.Battle.Network.Proxy
{
    /// <summary>
    /// The battle connection as the game sees it: the latest ping, in milliseconds, and the
    /// packets and bytes sent and received so far.
    /// </summary>
    public interface IClient
    {
        ReactiveProperty<int> Ping { get; }

        ReactiveProperty<ulong> PacketsSent { get; }

        ReactiveProperty<ulong> PacketsReceived { get; }

        ReactiveProperty<ulong> BytesSent { get; }

        ReactiveProperty<ulong> BytesReceived { get; }
    }
}
