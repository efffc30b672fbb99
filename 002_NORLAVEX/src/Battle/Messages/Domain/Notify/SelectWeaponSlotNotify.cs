/*
 * Notify form of the weapon-slot selection message, with no members of its own.
 */
namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class SelectWeaponSlotNotify : global::NORLAVEX.Battle.Messages.Domain.SelectWeaponSlot, global::NORLAVEX.Battle.Messages.Domain.IMessageNotify, global::Torderia.Messaging.IMessage
	{
	}
}
