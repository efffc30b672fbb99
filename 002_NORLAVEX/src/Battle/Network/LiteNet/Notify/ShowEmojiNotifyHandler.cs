/*
 * Converts a ShowEmojiNotify into the protocol ShowEmoji message by copying EmojiId into Emoji. It
 * is sent reliably but unordered, so it may arrive out of sequence with other messages.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public sealed class ShowEmojiNotifyHandler : NotifyHandler<ShowEmojiNotify, Torderia.Messaging.Protocol.ShowEmoji>
    {
        public ShowEmojiNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(ShowEmojiNotify message)
        {
            var netMessage = GetMessage();
            netMessage.Emoji = message.EmojiId;
            Send(netMessage, SendOptions.ReliableUnordered);
        }
    }
}
