/*
 * Social settings: limits for friend suggestions and name search, a friend-invite expiry span, and
 * optional referral rewards for sender and recipient.
 */
using System;

namespace Design.Model.Entity.Settings
{
    public class SocialSettings : SettingObject
    {
        public int MaxSuggestedFriendsFromTeam { get; set; }
        public int MinSymbolsForSearchingByName { get; set; }
        public int SearchingByNameOutputLimit { get; set; }
        public TimeSpan FriendInviteExpiration { get; set; }
        public Reward ReferralSenderReward { get; set; }
        /// <summary>
        /// The ids are nullable, so either referral reward may be left unset.
        /// </summary>
        public int? ReferralSenderRewardId { get; set; }
        public Reward ReferralRecipientReward { get; set; }
        public int? ReferralRecipientRewardId { get; set; }
    }
}
