/*
 * Reports a hit as player and target ids, a factor, two flags, the damage amount, remaining
 * health, and an ImpactOf object written last.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto;

namespace Torderia.Messaging.Protocol
{
	public class DealDamageSync : NetMessage
	{
		public override MessageId Id => MessageId.DealDamageSync;

		public int PlayerId { get; set; }
		public int TargetId { get; set; }
		public float EnhancedFactor { get; set; }
		public bool CriticalHit { get; set; }
		public bool ScratchHit { get; set; }
		public int DamageAmount { get; set; }
		public int HealthLeft { get; set; }
		/// <summary>
		/// Created once and never replaced; Serialize, Deserialize and Clear all act on this
		/// instance, which is written after HealthLeft and read back at the same point.
		/// </summary>
		public ImpactOf ImpactOf { get; } = new ImpactOf();

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
			writer.Write(TargetId);
			// EnhancedFactor and both flags keep their DealDamage order, while the damage factor,
			// weapon id and target position are not sent here.
			writer.Write(EnhancedFactor);
			writer.Write(CriticalHit);
			writer.Write(ScratchHit);
			writer.Write(DamageAmount);
			writer.Write(HealthLeft);
			ImpactOf.Serialize(writer);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
			TargetId = reader.ReadInt();
			EnhancedFactor = reader.ReadFloat();
			CriticalHit = reader.ReadBool();
			ScratchHit = reader.ReadBool();
			DamageAmount = reader.ReadInt();
			HealthLeft = reader.ReadInt();
			ImpactOf.Deserialize(reader);
		}

		protected override void OnClear()
		{
			PlayerId = 0;
			TargetId = 0;
			EnhancedFactor = 0;
			CriticalHit = default(bool);
			ScratchHit = default(bool);
			DamageAmount = 0;
			HealthLeft = 0;
			ImpactOf.Clear();
		}
	}
}
