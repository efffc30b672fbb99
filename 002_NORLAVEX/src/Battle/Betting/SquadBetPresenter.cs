/*
 * Bet panel for squad mode that bets on the spectated player's team rather than on the player. The
 * target player id is mapped to a team id, and state and counts are read through the manager's
 * team methods. Team bet events from the manager refresh the shown count, and for the shown team
 * they also redraw the button state.
 */
using SolmeVex.Audio;
using SmartLocalization.Scripts.uGUI;
using NORLAVEX.Battle.Squad.Mapping;
using Zenject;
using UnityEngine;
using UnityEngine.UI;

using JetBrains.Annotations;

namespace NORLAVEX.Battle.Betting {
	public class SquadBetPresenter : BetPresenter{
		[Header("Bet buttons states")]
		[SerializeField]
		[UsedImplicitly]
		private Button _placeBetOnTeamButton;

		[SerializeField]
		[UsedImplicitly]
		private GameObject _notEnoughTokesOnTeam;

		[SerializeField]
		[UsedImplicitly]
		private GameObject _bettingClosed;

		[SerializeField]
		[UsedImplicitly]
		private GameObject _betPlacedOnTeamCheckmark;

		[SerializeField]
		[UsedImplicitly]
		private LocalizedTextMeshPro _betsInfo;

		[SerializeField]
		[UsedImplicitly]
		private WinPanel _winPanel;

		[SerializeField, UsedImplicitly]
		private GameObject _playerTeamTab;

		[Inject]
		[UsedImplicitly]
		private TeamMemberIdMapper _teamMemberIdMapper;
		
		private SquadBettingManager _bettingManager;
		private int _targetPlayerId = -1;
		private int _teamId = -1;

		public override void Initialize(IBettingManager bettingManager) {
			// Expects a SquadBettingManager, because the team bet members used below exist only on
			// that type.
			_bettingManager = bettingManager as SquadBettingManager;
			_playerTeamTab.SetActive(true);
			_bettingManager.OnBetOnTeam += OnBetOnTeam;
			_placeBetOnTeamButton.onClick.AddListener(OnBetOnTeamClick);
		}

		public override void SetState() {
			var allowed = _bettingManager.BettingAllowed.Value;
			var enoughTokens = _bettingManager.EnoughTokens;
			var alreadyPlaceBet = _bettingManager.IsBetOnTeamMade(_teamId);
			var win = _bettingManager.Win;

			_placeBetOnTeamButton.gameObject.SetActive(!win && !alreadyPlaceBet && allowed && enoughTokens);
			_notEnoughTokesOnTeam.SetActive(!win && !alreadyPlaceBet && allowed && !enoughTokens);
			_bettingClosed.SetActive(!win && !allowed && !alreadyPlaceBet);

			_betPlacedOnTeamCheckmark.SetActive(!win && alreadyPlaceBet);

			_winPanel.gameObject.SetActive(win);
			_betsInfo.gameObject.SetActive(!win);
		}

		public override void SetTarget(int targetId) {
			_targetPlayerId = targetId;
			// The team id must be set before SetState, which checks IsBetOnTeamMade for it.
			_teamId = _teamMemberIdMapper.ItemById[_targetPlayerId].TeamId;
			SetState();
			var count = _bettingManager.GetBetOnTeamCount(_teamId);
			_betsInfo.UpdateArgs(count.ToString());
		}

		public override void SetPrize(BetPrizeModel prize) {
			_winPanel.Init(prize);
		}

		/// <summary>
		/// Left empty because the shown count is the team count, refreshed in OnBetOnTeam, not the
		/// per-player count that the widget passes here.
		/// </summary>
		public override void UpdateBetsInfo(int betCount) {}

		public override void SetEnableTab(bool status) {
			_playerTeamTab.SetActive(status);
		}

		private void OnDestroy() {
			_bettingManager.OnBetOnTeam -= OnBetOnTeam;
			_placeBetOnTeamButton.onClick.RemoveListener(OnBetOnTeamClick);
		}


		private void OnBetOnTeam(int teamId) {
			if (_teamId == teamId) {
				SetState();
			}

			// The count is read for the shown team rather than the event's team, so a bet on
			// another team redraws the same value.
			var count = _bettingManager.GetBetOnTeamCount(_teamId);
			_betsInfo.UpdateArgs(count.ToString());
		}

		private void OnBetOnTeamClick() {
			// Team ids of zero or below, including the starting -1, send no bet.
			if (_teamId > 0) {
				_bettingManager.PlaceBetOnTeam(_teamId);
			}

			AudioManager.Play("bet_player");
		}
	}
}
