/*
 * Pairs a player id with an ammo count as two ints in a fixed order; OnDeserialize must read
 * PlayerId first to stay aligned.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class ReloadWeaponEndSync : NetMessage
	{
		public override MessageId Id => MessageId.ReloadWeaponEndSync;

		public int PlayerId { get; set; }
		public int AmmoCount { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
			writer.Write(AmmoCount);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
			AmmoCount = reader.ReadInt();
		}

		protected override void OnClear()
		{
			PlayerId = 0;
			AmmoCount = 0;
		}
	}
}
