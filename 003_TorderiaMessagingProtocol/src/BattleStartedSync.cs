/*
 * Carries one TimeSpan, TimeLeft, serialized after the message timestamp; Clear resets it to zero.
 */
using System;
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class BattleStartedSync : NetMessage
	{
		public override MessageId Id => MessageId.BattleStartedSync;

		public TimeSpan TimeLeft { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(TimeLeft);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			TimeLeft = reader.ReadTimeSpan();
		}

		protected override void OnClear()
		{
			TimeLeft = TimeSpan.Zero;
		}
	}
}
