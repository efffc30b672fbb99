namespace NORLAVEX.Lobby.Mailbox.Domain
{
    /// <summary>
    /// The prize of a won bet, sent to the mailbox.
    /// </summary>
    public sealed class BetPrizeMail : RewardMail
    {
        public BetPrizeMail(string id) : base(id)
        {
        }
    }
}
