/*
 * Sealed notify form of the select-position message, adding no members.
 */
using NORLAVEX.Battle.Messages.Domain.Base;
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public sealed class SelectPositionNotify : SelectPositionMessage, IMessageNotify
	{
	}
}
