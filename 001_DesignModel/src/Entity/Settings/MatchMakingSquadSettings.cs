/*
 * Matchmaking squad settings: an instant-start flag with a From/To TimeSpan pair, and a list of
 * rating ranges searched by GetRatingRange.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
 
namespace Design.Model.Entity.Settings
{
    public class MatchMakingSquadSettings : SettingObject
    {
        public MatchMakingSquadSettings()
        {
            RatingRanges = new List<RatingRange>();
        }

        [Column("StartInstantly")]
        public bool StartInstantly { get; set; }
        [Column("StartInstantlyFrom")]
        public TimeSpan StartInstantlyFrom { get; set; }
        [Column("StartInstantlyTo")]
        public TimeSpan StartInstantlyTo { get; set; }

        public List<RatingRange> RatingRanges { get; set; }

        /// <summary>
        /// Returns the first range in list order whose inclusive bounds contain the rating; with
        /// ranges 0-999 and 1000-1999, a rating of 1000 gets the second. If no range matches, the
        /// result is the default value of RatingRange.
        /// </summary>
        public RatingRange GetRatingRange(int playerRating)
        {
            return RatingRanges.FirstOrDefault(x => x.MinPlayerRating <= playerRating && playerRating <= x.MaxPlayerRating);
        }
    }
}
