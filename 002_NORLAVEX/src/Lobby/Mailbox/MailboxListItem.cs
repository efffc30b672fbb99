using UnityEngine;

namespace NORLAVEX.Lobby.Mailbox
{
    /// <summary>
    /// One row of the mailbox list; pooled by MailboxItemPool.
    /// </summary>
    public class MailboxListItem : MonoBehaviour
    {
    }
}
