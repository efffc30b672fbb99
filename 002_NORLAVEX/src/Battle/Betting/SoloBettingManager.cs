/*
 * Reads the solo bet cost from the design snapshot and keeps betting open only while alive players
 * reach the minimum; for example, minimum 3 with 2 alive closes it.
 */
using NORLAVEX.Battle.Messages.Domain.Notify;

namespace NORLAVEX.Battle.Betting {
	public class SoloBettingManager : BettingManager {
		protected override int CostInTokens {
			get { return DesignSnapshot.BetSoloSettings.CostInTokens; }
		}

		private int MinAlivePlayersToBet {
			get { return DesignSnapshot.BetSoloSettings.MinAlivePlayersToBet; }
		}

		protected override void CheckMinPlayerCount() {
			int aliveCount = GameStatisticsService.GetAliveCount();
			int minAlivePlayersToBet = MinAlivePlayersToBet;

			BettingAllowed.Value = aliveCount >= minAlivePlayersToBet;
		}
	}
}
