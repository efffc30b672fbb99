/*
 * Adds no fields; only its Id differs from BattleStateSync, whose payload it reuses unchanged.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Base;

namespace Torderia.Messaging.Protocol
{
	public class BattleAwaitSync : BattleStateSync
	{
		public override MessageId Id => MessageId.BattleAwaitSync;
	}
}
