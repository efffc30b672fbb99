/*
 * Solo matchmaking settings: a switch for instant start with a from and to time window, and a list
 * of rating ranges that GetRatingRange searches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Design.Model.Entity.Settings
{
    public class MatchMakingSoloSettings : SettingObject
    {
        public MatchMakingSoloSettings()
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
        /// Returns the first range, in list order, whose inclusive bounds contain the rating, so
        /// with ranges 0-999 and 1000-1999 a rating of 1000 falls in the second. Overlapping ranges
        /// resolve to the earlier entry, and a rating that fits no range gives null.
        /// </summary>
        public RatingRange GetRatingRange(int playerRating)
        {
            return RatingRanges.FirstOrDefault(x => x.MinPlayerRating <= playerRating && playerRating <= x.MaxPlayerRating);
        }
    }
}
