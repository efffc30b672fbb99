/*
 * Forwards an emoji display as a ShowEmojiSync carrying the network Emoji value as EmojiId and the
 * player showing it. No timestamp is copied.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using NORLAVEX.Battle.Messages.Domain;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public sealed class ShowEmojiSyncHandler : SyncHandler<ShowEmojiSync, Torderia.Messaging.Protocol.ShowEmojiSync>
    {
        public ShowEmojiSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.ShowEmojiSync networkMessage)
        {
            ShowEmojiSync res =   GetMessage();
            res.EmojiId = networkMessage.Emoji;
            res.PlayerId = networkMessage.PlayerId;
            Send(res);
        }
    }
}
