/*
 * Shows one leaderboard entry in text fields assigned in the inspector. It is filled either in
 * OnStart from the popup's options, or by a caller through SetUserProfile, which writes every
 * field from the model.
 */
using System.Globalization;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Rest.Api.Model;
using TMPro;
using UnityEngine;

namespace NORLAVEX.Lobby.Popups.Profile
{
    /// <summary>
    /// A player's leaderboard profile: name, level, rank, rating and battle statistics. Opened as a
    /// popup with the leaderboard row's model, or built inside the leaderboard and filled through
    /// SetUserProfile.
    /// </summary>
    public sealed class LeaderboardProfilePresenter : WindowPresenter
    {
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _name;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _level;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _rank;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _rating;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _totalBattles;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _totalWins;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _top5Battles;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _totalKills;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _maxKills;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _totalDamage;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _maxDamage;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _survivalTime;

        public void SetUserProfile(LeaderboardItemModel model)
        {
            _name.text = model.Name;
            _level.text = model.Level.ToString();
            // Rank 0 means the player is not ranked yet.
            _rank.text = model.Rank > 0 ? model.Rank.ToString() : "-";
            // Rounded to two decimals and formatted in the current culture. Example: 1234.5678
            // shows as "1234.57", or "1234,57" where the culture uses a decimal comma.
            _rating.text = System.Math.Round(model.Rating, 2).ToString(CultureInfo.CurrentCulture);
            _totalBattles.text = model.TotalBattles.ToString();
            _totalWins.text = model.TotalWins.ToString();
            _top5Battles.text = model.Top5Battles.ToString();
            _totalKills.text = model.TotalKills.ToString();
            _maxKills.text = model.MaxKills.ToString();
            _totalDamage.text = model.TotalDamage.ToString();
            _maxDamage.text = model.MaxDamage.ToString();
            // The survival time arrives already formatted as text and is shown unchanged.
            _survivalTime.text = model.SurvivalTime;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // If the options are missing or of another type, the cast gives null and the fields
            // keep whatever they held, for a caller to fill through SetUserProfile.
            var model = Options as LeaderboardItemModel;
            if (model != null)
            {
                SetUserProfile(model);
            }
        }
    }
}
