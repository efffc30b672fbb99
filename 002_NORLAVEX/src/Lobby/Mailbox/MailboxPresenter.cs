using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Lobby.Mailbox
{
    /// <summary>
    /// The mailbox screen, opened from the lobby's mailbox button. Its mail list comes with the
    /// mail job.
    /// </summary>
    public sealed class MailboxPresenter : WindowPresenter
    {
    }
}
