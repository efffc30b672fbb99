/*
 * Carries one ammo count as an int; it is written after the timestamp and reset to 0 by Clear.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class ReloadWeaponEnd : NetMessage
	{
		public override MessageId Id => MessageId.ReloadWeaponEnd;

		public int AmmoCount { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(AmmoCount);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			AmmoCount = reader.ReadInt();
		}

		protected override void OnClear()
		{
			AmmoCount = 0;
		}
	}
}
