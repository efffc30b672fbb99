/*
 * A localized message with a code, a player level range, an active time window, an expiration span
 * and an optional reward through a nullable id.
 */
using System;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class Message : LocalizedEntity
    {
        #region Properties

        public string Code { get; set; }

        public int MinPlayerLevel { get; set; }
        public int MaxPlayerLevel { get; set; }

        public DateTimeOffset BeginTime { get; set; }
        public DateTimeOffset EndTime { get; set; }
        public TimeSpan Expiration { get; set; }

        public int? RewardId { get; set; }
        public Reward Reward { get; set; }

        #endregion
    }
}
