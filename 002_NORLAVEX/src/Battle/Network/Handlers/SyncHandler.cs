using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain;
using Torderia.Messaging;

namespace NORLAVEX.Battle.Network.Handlers
{
    /// <summary>
    /// Turns one kind of server message into a domain sync message: Handle fills a pooled
    /// TSync from the network message and sends it through the sync notifier.
    /// </summary>
    public abstract class SyncHandler<TSync, TNet> where TSync : IMessageSync where TNet : NetMessage
    {
        private readonly IMessageSyncNotifier _messageSyncNotifier;

        protected SyncHandler(IMessageSyncNotifier messageSyncNotifier)
        {
            _messageSyncNotifier = messageSyncNotifier;
        }

        public abstract void Handle(NetPeer netPeer, TNet networkMessage);

        protected TSync GetMessage()
        {
            return _messageSyncNotifier.GetMessage<TSync>();
        }

        protected void Send(TSync message)
        {
            _messageSyncNotifier.Send(message);
        }
    }
}
