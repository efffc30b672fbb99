/*
 * Carries one TimeSpan, FinishIn, as the whole payload after the timestamp; Clear sets it to
 * TimeSpan.Zero.
 */
using System;
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class SafezoneActivateSync : NetMessage
	{
		public override MessageId Id => MessageId.SafezoneActivateSync;

		public TimeSpan FinishIn { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(FinishIn);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			FinishIn = reader.ReadTimeSpan();
		}

		protected override void OnClear()
		{
			FinishIn = TimeSpan.Zero;
		}
	}
}
