/*
 * Status notification model holding the referral reward mail that ReferralRewardItemView shows and
 * claims.
 */
using NORLAVEX.Lobby.Mailbox.Domain;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.StatusNotification.Domain
{
    public sealed class ReferralRewardNotification : IStatusNotification
    {
        public ReferralRewardMail MailModel { get; set; }
    }
}
