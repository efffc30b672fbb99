/*
 * Mailbox durations: how often service messages are polled, and how long referral, promo code,
 * special offer and bet rewards last before they expire.
 */
using System;

namespace Design.Model.Entity.Settings
{
    public class MailboxSettings : SettingObject
    {
        public TimeSpan ServiceMessagePollTimer { get; set; }
        public TimeSpan ReferralRewardExpiration { get; set; }
        public TimeSpan PromoCodeExpiration { get; set; }
        public TimeSpan SpecialOfferExpiration { get; set; }
        public TimeSpan BetRewardExpiration { get; set; }
    }
}
