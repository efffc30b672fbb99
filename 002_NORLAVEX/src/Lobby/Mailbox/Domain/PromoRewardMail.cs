namespace NORLAVEX.Lobby.Mailbox.Domain
{
    /// <summary>
    /// The reward of a promo code, sent to the mailbox.
    /// </summary>
    public sealed class PromoRewardMail : RewardMail
    {
        public PromoRewardMail(string id) : base(id)
        {
        }
    }
}
