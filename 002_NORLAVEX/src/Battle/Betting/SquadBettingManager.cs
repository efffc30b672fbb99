/*
 * Adds team bets on top of the base player betting. Team bets are requested with BetTeamNotify and
 * counted from BetTeamSync, and the local player's team bets are tracked separately. Betting opens
 * when the number of alive teams reaches the configured minimum. Dispose unsubscribes in the
 * reverse order of Initialize.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Squad;

using JetBrains.Annotations;
using Zenject;

namespace NORLAVEX.Battle.Betting {
	public class SquadBettingManager : BettingManager {
		[Inject]
		[UsedImplicitly]
		private readonly ITeamManager _teamManager;
		
		protected override int CostInTokens {
			get { return DesignSnapshot.BetSquadSettings.CostInTokens; }
		}

		public event Action<int> OnBetOnTeam;
		/// <summary>
		/// Team ids the local player has bet on, with one entry added for each local BetTeamSync.
		/// </summary>
		private readonly List<int> _playerBetsOnTeams = new List<int>();
		private readonly Dictionary<int, int> _betCountPerTeam = new Dictionary<int, int>();

		public override void Initialize() {
			base.Initialize();
			MessageSubscriber.Subscribe<BetTeamSync>(OnBetTeamSync);
		}

		public override void Dispose() {
			MessageSubscriber.Unsubscribe<BetTeamSync>(OnBetTeamSync);
			base.Dispose();
		}

		public int GetBetOnTeamCount(int teamId) {
			// Teams with no bets yet return 0.
			if (!_betCountPerTeam.ContainsKey(teamId)) return 0;
			return _betCountPerTeam[teamId];
		}

		public bool IsBetOnTeamMade(int teamId) {
			return _playerBetsOnTeams.Contains(teamId);
		}

		public void PlaceBetOnTeam(int teamId) {
			// The token check is only local; the bet is counted once BetTeamSync arrives.
			if (!EnoughTokens)return;

			var betTeamNotify = MessageNotifier.GetMessage<BetTeamNotify>();
			betTeamNotify.TeamId = teamId;
			MessageNotifier.Send(betTeamNotify);
		}

		protected override void CheckMinPlayerCount() {
			var aliveCount = _teamManager.AliveTeamsCount;
			var minAlivePlayersToBet = DesignSnapshot.BetSquadSettings.MinAliveTeamsToBet;

			BettingAllowed.Value = aliveCount >= minAlivePlayersToBet;
		}

		private void OnBetTeamSync(BetTeamSync betTeamSync) {
			if (betTeamSync.PlayerId == BattleManager.PlayerId) {
				_playerBetsOnTeams.Add(betTeamSync.TeamId);
			}

			if (_betCountPerTeam.ContainsKey(betTeamSync.TeamId)) {
				_betCountPerTeam[betTeamSync.TeamId]++;
			} else {
				_betCountPerTeam.Add(betTeamSync.TeamId, 1);
			}

			// Raised for every team bet from any player, after the count has been updated.
			if (OnBetOnTeam != null) {
				OnBetOnTeam(betTeamSync.TeamId);
			}
		}
	}
}
