/*
 * Notify form of the accessory-use-end message; it adds no fields of its own.
 */
using NORLAVEX.Battle.Messages.Domain.Base;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class AccessoryUseEndNotify : AccessoryUseEnd, IMessageNotify
	{
	}
}
