namespace NORLAVEX.Lobby.Mailbox.Domain
{
    /// <summary>
    /// The reward for a player who joined through the player's referral link.
    /// </summary>
    public sealed class ReferralRewardMail : RewardMail
    {
        public ReferralRewardMail(string id) : base(id)
        {
        }
    }
}
