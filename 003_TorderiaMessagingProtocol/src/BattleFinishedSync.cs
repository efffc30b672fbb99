/*
 * Holds one result record: a TimeSpan, a win flag, and five integers (order, damage, kills,
 * assists, rating), written after the message timestamp.
 */
using System;
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class BattleFinishedSync : NetMessage
	{
		public override MessageId Id => MessageId.BattleFinishedSync;

		public TimeSpan Time { get; set; }
		public bool Winner { get; set; }
		public int Order { get; set; }
		public int Damage { get; set; }
		public int Kills { get; set; }
		public int Assists { get; set; }
		public int Rating { get; set; }

		/// <summary>
		/// The field order here is the wire format; OnDeserialize must read the same seven values
		/// in the same order, or every later value is misread.
		/// </summary>
		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(Time);
			writer.Write(Winner);
			writer.Write(Order);
			writer.Write(Damage);
			writer.Write(Kills);
			writer.Write(Assists);
			writer.Write(Rating);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			Time = reader.ReadTimeSpan();
			Winner = reader.ReadBool();
			Order = reader.ReadInt();
			Damage = reader.ReadInt();
			Kills = reader.ReadInt();
			Assists = reader.ReadInt();
			Rating = reader.ReadInt();
		}

		protected override void OnClear()
		{
			// Resetting every field means a reused instance carries nothing from an earlier
			// result.
			Time = TimeSpan.Zero;
			Winner = default(bool);
			Order = default(int);
			Damage = default(int);
			Kills = default(int);
			Assists = default(int);
			Rating = default(int);
		}
	}
}
