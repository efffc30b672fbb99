namespace NORLAVEX.Lobby.Mailbox.Domain
{
    /// <summary>
    /// The goods of a bought special offer, sent to the mailbox.
    /// </summary>
    public sealed class SpecialOfferMail : RewardMail
    {
        public SpecialOfferMail(string id) : base(id)
        {
        }
    }
}
