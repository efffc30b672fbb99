/*
 * Fills one leaderboard row from its model with rank, name and rating.
 */
using System;
using System.Globalization;
using NORLAVEX.Core.List;
using NORLAVEX.Lobby.Rest.Api.Model;
using TMPro;
using UnityEngine;

namespace NORLAVEX.Lobby.Popups.Leaderboard
{
    public class LeaderboardItem : ListItem<LeaderboardItemModel>
    {
        [SerializeField] [JetBrains.Annotations.UsedImplicitly] private TextMeshProUGUI _rank;
        [SerializeField] [JetBrains.Annotations.UsedImplicitly] private TextMeshProUGUI _name;
        [SerializeField] [JetBrains.Annotations.UsedImplicitly] private TextMeshProUGUI _score;
        
        protected override void OnInit(LeaderboardItemModel model)
        {
            _rank.text = model.Rank.ToString();
            _name.text = model.Name;
            // The rating is rounded to two decimals and formatted for the current culture, so
            // 1234.567 shows as 1234.57, or 1234,57 under a culture that uses a decimal comma.
            _score.text = System.Math.Round(model.Rating, 2).ToString(CultureInfo.CurrentCulture);
        }
    }
}
