using NORLAVEX.UI.Domain.Rewards;

namespace NORLAVEX.Lobby.Mailbox.Domain
{
    /// <summary>
    /// A mail with a text and, when it carries an attachment, the reward taking it gives.
    /// </summary>
    public abstract class RewardMail : MailModel
    {
        protected RewardMail(string id) : base(id)
        {
        }

        public string ContentLocalizationKey { get; set; }

        public IRewardInfo RewardInfo { get; set; }
    }
}
