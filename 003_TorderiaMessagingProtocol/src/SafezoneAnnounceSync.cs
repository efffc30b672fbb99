/*
 * Sends two Area values, Src then Dst, followed by the TimeSpan ActiveIn.
 */
using System;
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
	public class SafezoneAnnounceSync : NetMessage
	{
		public override MessageId Id => MessageId.SafezoneAnnounceSync;

		public Area Src { get; set; }
		public Area Dst { get; set; }
		public TimeSpan ActiveIn { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			// Src and Dst share a type, so only this order separates them; OnDeserialize reads
			// them in the same order.
			writer.Write(Src);
			writer.Write(Dst);
			writer.Write(ActiveIn);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			Src = reader.ReadArea();
			Dst = reader.ReadArea();
			ActiveIn = reader.ReadTimeSpan();
		}

		protected override void OnClear()
		{
			Src = Area.Zero;
			Dst = Area.Zero;
			ActiveIn = TimeSpan.Zero;
		}
	}
}
