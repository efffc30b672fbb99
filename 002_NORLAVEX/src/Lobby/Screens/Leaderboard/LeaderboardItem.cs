/*
 * Fills one leaderboard row from a LeaderboardItemModel with rank, name, rating, averages and
 * total wins. Ranks 1 to 3 get a place-specific background and a cup, and the text turns yellow
 * when the row belongs to the local player's character. The list reaches Initialize through
 * OnInit, and the presenter also calls Initialize directly for the player's own pinned row.
 */
namespace NORLAVEX.Lobby.Screens.Leaderboard {
	using System;
	using System.Globalization;
	using JetBrains.Annotations;
	using Lobby.Profile;
	using Lobby.Rest.Api.Model;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;
	using Zenject;

	public class LeaderboardItem : Core.List.ListItem<LeaderboardItemModel> {
		[SerializeField, UsedImplicitly] private Image           _backgroundImage;
		[SerializeField, UsedImplicitly] private GameObject      _cupGameObject;
		[SerializeField, UsedImplicitly] private GameObject      _playerGameObject;
		[SerializeField, UsedImplicitly] private TextMeshProUGUI _position;
		[SerializeField, UsedImplicitly] private TextMeshProUGUI _name;
		[SerializeField, UsedImplicitly] private TextMeshProUGUI _rate;
		[SerializeField, UsedImplicitly] private TextMeshProUGUI _killsAverage;
		[SerializeField, UsedImplicitly] private TextMeshProUGUI _winAverage;
		[SerializeField, UsedImplicitly] private TextMeshProUGUI _winTotal;

		[SerializeField, UsedImplicitly] private Sprite _firstPlaceSprite;
		[SerializeField, UsedImplicitly] private Sprite _secondPlaceSprite;
		[SerializeField, UsedImplicitly] private Sprite _thirdPlaceSprite;
		[SerializeField, UsedImplicitly] private Sprite _defaultSprite;
		[Inject]                         private ILobbyProfileModel _lobbyProfileModel;

		public void Initialize(LeaderboardItemModel itemModel) {
			// A null model leaves the row showing whatever it showed before.
			if (itemModel == null) {
				return;
			}
            
			SelectView(itemModel.СharacterId);
			SetActiveCup(itemModel.Rank);
			_position.text = itemModel.Rank.ToString();
			_name.text     = itemModel.Name;
			// Rating is rounded to two decimals and formatted with the current culture's decimal
			// separator.
			_rate.text     = Math.Round(itemModel.Rating, 2).ToString(CultureInfo.CurrentCulture);
			// Averages are computed only when there is at least one battle, which keeps the
			// divisor off zero. Example: 10 kills and 1 win in 4 battles show 2.5 kills and 25%.
			if (itemModel.TotalBattles > 0) {
				_killsAverage.text = Math.Round(itemModel.TotalKills / (double)itemModel.TotalBattles, 1)
					.ToString(CultureInfo.CurrentCulture);
				_winAverage.text = (double)((Math.Round((double)itemModel.TotalWins / itemModel.TotalBattles, 2) *
				                             100)) + "%";
			}
			else {
				_killsAverage.text = "0";
				_winAverage.text   = "0%";
			}

			_winTotal.text = itemModel.TotalWins.ToString();
		}

		protected override void OnInit(LeaderboardItemModel itemModel) {
			Initialize(itemModel);
		}

		/// <summary>
		/// Both branches set every colour and the player marker, so a pooled row reused for another
		/// player carries no highlight over.
		/// </summary>
		private void SelectView(string characterId) {
			if (characterId == _lobbyProfileModel.CharacterId.Value) {
				_name.color         = Color.yellow;
				_rate.color         = Color.yellow;
				_killsAverage.color = Color.yellow;
				_winAverage.color   = Color.yellow;
				_winTotal.color     = Color.yellow;
				_playerGameObject.SetActive(true);
			}
			else {
				_name.color         = Color.white;
				_rate.color         = Color.white;
				_killsAverage.color = Color.white;
				_winAverage.color   = Color.white;
				_winTotal.color     = Color.white;
				_playerGameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Any rank other than 1, 2 or 3, including 0, gets the default background and no cup.
		/// </summary>
		private void SetActiveCup(int rank) {
			if (rank == 1) {
				_backgroundImage.sprite = _firstPlaceSprite;
				_cupGameObject.SetActive(true);
			}
			else if (rank == 2) {
				_backgroundImage.sprite = _secondPlaceSprite;
				_cupGameObject.SetActive(true);
			}
			else if (rank == 3) {
				_backgroundImage.sprite = _thirdPlaceSprite;
				_cupGameObject.SetActive(true);
			}
			else {
				_backgroundImage.sprite = _defaultSprite;
				_cupGameObject.SetActive(false);
			}
		}
	}
}
