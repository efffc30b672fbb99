/*
 * Sealed notify form of GuideTeam, inheriting its position and its clearing behavior unchanged.
 */
using NORLAVEX.Battle.Messages.Domain.Base;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public sealed class GuideTeamNotify : NORLAVEX.Battle.Messages.Domain.Base.GuideTeam, global::NORLAVEX.Battle.Messages.Domain.IMessageNotify, global::Torderia.Messaging.IMessage
	{
	}
}
