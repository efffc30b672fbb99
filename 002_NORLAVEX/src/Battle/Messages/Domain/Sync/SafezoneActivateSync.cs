/*
 * Sync message with the time left until a safe zone finishes; Clear sets it to zero.
 */
using System;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class SafezoneActivateSync : Message, IMessageSync
    {
        public TimeSpan FinishIn { get; set; }

        public override void Clear()
        {
            base.Clear();
            FinishIn = new TimeSpan(0);
        }
    }
}
