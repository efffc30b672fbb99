/*
 * Carries one player id as its only payload int after the timestamp; Clear resets it to 0.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class ReloadWeaponBeginSync : NetMessage
	{
		public override MessageId Id => MessageId.ReloadWeaponBeginSync;

		public int PlayerId { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
		}

		protected override void OnClear()
		{
			PlayerId = 0;
		}
	}
}
