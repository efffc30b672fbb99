/*
 * Describes one hit on a target: the target id and position, a weapon runtime id, two float
 * factors and two flags.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
	public class DealDamage : NetMessage
	{
		public override MessageId Id => MessageId.DealDamage;

		public int TargetId { get; set; }
		public Vector2 TargetPosition { get; set; }
		public int WeaponRuntimeId { get; set; }
		public float DamageFactor { get; set; }
		public float EnhancedFactor { get; set; }
		public bool CriticalHit { get; set; }
		public bool ScratchHit { get; set; }

		/// <summary>
		/// Seven values in fixed order: int, Vector2, int, float, float, bool, bool; OnDeserialize
		/// reads the same sequence, so a new field must go in the same place in both.
		/// </summary>
		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(TargetId);
			writer.Write(TargetPosition);
			writer.Write(WeaponRuntimeId);
			writer.Write(DamageFactor);
			writer.Write(EnhancedFactor);
			writer.Write(CriticalHit);
			writer.Write(ScratchHit);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			TargetId = reader.ReadInt();
			TargetPosition = reader.ReadVector2();
			WeaponRuntimeId = reader.ReadInt();
			DamageFactor = reader.ReadFloat();
			EnhancedFactor = reader.ReadFloat();
			CriticalHit = reader.ReadBool();
			ScratchHit = reader.ReadBool();
		}

		protected override void OnClear()
		{
			TargetId = 0;
			// The position resets to Vector2.Zero, matching the zero and false defaults used for
			// the other fields.
			TargetPosition = Vector2.Zero;
			WeaponRuntimeId = 0;
			DamageFactor = 0;
			EnhancedFactor = 0;
			CriticalHit = default(bool);
			ScratchHit = default(bool);
		}
	}
}
