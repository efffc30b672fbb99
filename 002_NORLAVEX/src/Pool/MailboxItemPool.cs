/*
 * Zenject pool that reuses MailboxListItem components instead of instantiating new ones.
 */
using NORLAVEX.Lobby.Mailbox;
using Zenject;

namespace NORLAVEX.Pool
{
    public class MailboxItemPool : MonoMemoryPool<MailboxListItem>
    {
    }
}
