/*
 * Sends three integer amounts followed by a count-prefixed list of material ids.
 */
using System.Collections.Generic;
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class BetPrizeSync : NetMessage
	{
		public override MessageId Id => MessageId.BetPrizeSync;

		public int Soft { get; set; }
		public int Hard { get; set; }
		public int Tokens { get; set; }
		/// <summary>
		/// Deserialize appends to this get-only list, so old entries stay unless Clear runs first;
		/// with ids 7 and 9, the payload after the amounts is 2, 7, 9.
		/// </summary>
		public List<int> MaterialIds { get; } = new List<int>();

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(Soft);
			writer.Write(Hard);
			writer.Write(Tokens);
			MaterialIds.Serialize(writer);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			Soft = reader.ReadInt();
			Hard = reader.ReadInt();
			Tokens = reader.ReadInt();
			MaterialIds.Deserialize(reader);
		}

		protected override void OnClear()
		{
			Soft = 0;
			Hard = 0;
			Tokens = 0;
			MaterialIds.Clear();
		}
	}
}
