/*
 * Extends BattleStateSync with a kill count and a Safezone object, writing both before the base
 * state.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Base;
using Torderia.Messaging.Protocol.Dto;

namespace Torderia.Messaging.Protocol
{
	public class BattleRestoreSync : BattleStateSync
	{
		public override MessageId Id => MessageId.BattleRestoreSync;

		public int Kills { get; set; }
		/// <summary>
		/// Get-only and created once, so Clear and Deserialize update this instance in place.
		/// </summary>
		public Safezone Safezone { get; } = new Safezone();

		/// <summary>
		/// Own fields go first and base fields last; OnDeserialize mirrors this, so moving the base
		/// call in only one method breaks decoding.
		/// </summary>
		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(Kills);
			Safezone.Serialize(writer);
			base.OnSerialize(writer);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			Kills = reader.ReadInt();
			Safezone.Deserialize(reader);
			base.OnDeserialize(reader);
		}

		protected override void OnClear()
		{
			Kills = 0;
			Safezone.Clear();
			base.OnClear();
		}
	}
}
