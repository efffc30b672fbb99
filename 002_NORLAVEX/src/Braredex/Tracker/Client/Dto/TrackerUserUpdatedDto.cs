using System;
using Braredex.Tracker.Client.ValueObjects;

namespace Braredex.Tracker.Client.Dto
{
    /// <summary>
    /// One report about a tracked user: why it is sent, when, and the deposits it carries (if any).
    /// </summary>
    public sealed class TrackerUserUpdatedDto
    {
        public TrackerUserDto User { get; set; }

        public TrackerDepositDto[] Deposits { get; set; }

        public DateTime EventTime { get; set; }

        public TrackerUserUpdateReason Reason { get; set; }
    }
}
