using NORLAVEX.Battle.Messages.Domain;
using NORLAVEX.Battle.Network.LiteNet;
using Torderia.Messaging;
using SendOptions = LiteNetLib.DeliveryMethod;

namespace NORLAVEX.Battle.Network.Handlers
{
    /// <summary>
    /// Turns one kind of local notify message into a server request: Handle fills a pooled TNet
    /// from the client and sends it.
    /// </summary>
    public abstract class NotifyHandler<TNotify, TNet> where TNotify : IMessageNotify where TNet : NetMessage
    {
        private readonly NetClient _client;

        protected NotifyHandler(NetClient client)
        {
            _client = client;
        }

        public abstract void Handle(TNotify message);

        protected TNet GetMessage()
        {
            return _client.GetMessageFromPool<TNet>();
        }

        protected void Send(TNet message, SendOptions sendOptions)
        {
            _client.Send(message, sendOptions);
        }
    }
}
