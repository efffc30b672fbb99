using NORLAVEX.Core.List;
using NORLAVEX.Lobby.Mailbox.Domain;
using NORLAVEX.Pool;
using Zenject;

namespace NORLAVEX.Lobby.Mailbox
{
    /// <summary>
    /// The mailbox's mails, one pooled row each.
    /// </summary>
    public class MailboxList : ListController<MailboxListItem, IMailModel>
    {
        [Inject] private MailboxItemPool _mailboxItemPool;

        protected override MailboxListItem CreateItem() => _mailboxItemPool.Spawn();
    }
}
