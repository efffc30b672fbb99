/*
 * Bet panel for solo mode, aimed at a single target player. It keeps the betting manager passed to
 * Initialize. SetState works out which of the bet button, the not-enough-tokens object, the closed
 * object or the placed checkmark is visible from the manager's current state, and shows the win
 * panel instead once a prize has been won.
 */
using SolmeVex.Audio;
using SmartLocalization.Scripts.uGUI;
using UnityEngine;
using UnityEngine.UI;

using JetBrains.Annotations;

namespace NORLAVEX.Battle.Betting {
	public class SoloBetPresenter : BetPresenter{
		[Header("Bet buttons states")]
		[SerializeField]
		[UsedImplicitly]
		private Button _placeBetButton;

		[SerializeField]
		[UsedImplicitly]
		private GameObject _notEnoughTokesButton;

		[SerializeField]
		[UsedImplicitly]
		private GameObject _bettingClosedButton;
		
		[Space]

		[SerializeField]
		[UsedImplicitly]
		private GameObject _betPlacedCheckmark;

		[SerializeField]
		[UsedImplicitly]
		private LocalizedTextMeshPro _betsInfo;

		[SerializeField]
		[UsedImplicitly]
		private WinPanel _winPanel;
		
		private IBettingManager _bettingManager;
		private int _targetId = -1;

		public override void Initialize(IBettingManager bettingManager) {
			_bettingManager = bettingManager;
			_placeBetButton.onClick.AddListener(PlaceBetButtonClickHandler);
		}

		public override void SetState() {
			var allowed = _bettingManager.BettingAllowed.Value;
			var enoughTokens = _bettingManager.EnoughTokens;
			var alreadyPlaceBet = _bettingManager.IsBetMade(_targetId);
			var win = _bettingManager.Win;

			// For example, with betting allowed, no bet made and too few tokens, only the
			// not-enough-tokens object shows; a win hides all four.
			_placeBetButton.gameObject.SetActive(!win && !alreadyPlaceBet && allowed && enoughTokens);
			_notEnoughTokesButton.SetActive(!win && !alreadyPlaceBet && allowed && !enoughTokens);
			_bettingClosedButton.SetActive(!win && !allowed && !alreadyPlaceBet);

			_betPlacedCheckmark.SetActive(!win && alreadyPlaceBet);
			
			_winPanel.gameObject.SetActive(win);
			_betsInfo.gameObject.SetActive(!win);
		}

		public override void SetTarget(int targetId) {
			_targetId = targetId;
			// SetState runs after _targetId is stored, because IsBetMade reads it.
			SetState();
			var count = _bettingManager.GetBetCount(_targetId);
			_betsInfo.UpdateArgs(count.ToString());
		}

		public override void SetPrize(BetPrizeModel prize) {
			_winPanel.Init(prize);
		}

		public override void UpdateBetsInfo(int betCount) {
			_betsInfo.UpdateArgs(betCount.ToString());
		}

		private void OnDestroy() {
			_placeBetButton.onClick.RemoveListener(PlaceBetButtonClickHandler);
		}

		private void PlaceBetButtonClickHandler() {
			// Ids of zero or below, including the starting -1, send no bet, but the sound still
			// plays.
			if (_targetId > 0) {
				_bettingManager.PlaceBet(_targetId);
			}

			AudioManager.Play("bet_player");
		}
	}
}
