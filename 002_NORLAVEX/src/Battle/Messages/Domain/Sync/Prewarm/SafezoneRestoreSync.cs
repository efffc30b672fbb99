/*
 * Sync message describing a safe zone's announce, active and finish times and its source and
 * destination areas. Clearing sets only Exists to false, so the times and areas keep their earlier
 * values after a clear.
 */
using System;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Safezone;

namespace NORLAVEX.Battle.Messages.Domain.Sync.Prewarm
{
	public class SafezoneRestoreSync : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			
			Exists = false;
		}
		
		public bool Exists { get; set; }
		public DateTime AnnounceTime { get; set; }
		public DateTime ActiveAt { get; set; }
		public DateTime FinishAt { get; set; }
		public SafezoneArea Src { get; set; }
		public SafezoneArea Dst { get; set; }
	}
}
