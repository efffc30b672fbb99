/*
 * Squad battle reward tuning. It holds the solo set of experience, rating and soft currency
 * coefficients, plus assist, team damage and team kill terms, a rating alive bonus and six tables.
 * Each exact-match lookup returns the Value of the first entry whose key equals the argument, or 0
 * when nothing matches or the list is empty. The constructor creates all six lists, so no lookup
 * meets null. GetRatingBracketCoefficient walks thresholds the same way as in the solo settings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Design.Model.Entity.Settings
{
    public class BattleRewardsSquadSettings : SettingObject
    {
        public BattleRewardsSquadSettings()
        {
            SoftCurrencyLevelCoefficients = new List<BattleSoftCurrencyLevelCoefficient>();
            SoftCurrencyPlaceCoefficients = new List<BattleSoftCurrencyPlaceCoefficient>();
            RatingBracketCoefficients = new List<BattleRatingBracketCoefficient>();
            RatingPlaceCoefficients = new List<BattleRatingPlaceCoefficient>();
            RatingRewards = new List<BattleRatingReward>();
            RatingSquadCoefficients = new List<BattleRatingSquadCoefficient>();
        }

        [Column("XpConstant")]
        public double XpConstant { get; set; }

        [Column("XpProgressionCoefficient")]
        public double XpProgressionCoefficient { get; set; }

        [Column("XpDamageCoefficient")]
        public double XpDamageCoefficient { get; set; }

        [Column("XpKillsCoefficient")]
        public double XpKillsCoefficient { get; set; }

        /// <summary>
        /// The assist and team terms and the alive bonus carry no Column attribute, unlike the
        /// coefficients they sit beside.
        /// </summary>
        public double XpAssistsCoefficient { get; set; }
        public double XpTeamDamageCoefficient { get; set; }
        public double XpTeamKillsCoefficient { get; set; }

        [Column("RatingDamageCoefficient")]
        public double RatingDamageCoefficient { get; set; }

        [Column("RatingKillsCoefficient")]
        public double RatingKillsCoefficient { get; set; }

        public double RatingAssistsCoefficient { get; set; }
        public double RatingTeamDamageCoefficient { get; set; }
        public double RatingTeamKillsCoefficient { get; set; }
        public double RatingAliveBonus { get; set; }

        [Column("SoftCurrencyConstant")]
        public double SoftCurrencyConstant { get; set; }

        [Column("SoftCurrencyProgressionCoefficient")]
        public double SoftCurrencyProgressionCoefficient { get; set; }

        [Column("SoftCurrencyDamageCoefficient")]
        public double SoftCurrencyDamageCoefficient { get; set; }

        [Column("SoftCurrencyKillsCoefficient")]
        public double SoftCurrencyKillsCoefficient { get; set; }

        public double SoftCurrencyAssistsCoefficient { get; set; }
        public double SoftCurrencyTeamDamageCoefficient { get; set; }
        public double SoftCurrencyTeamKillsCoefficient { get; set; }

        public List<BattleRatingBracketCoefficient> RatingBracketCoefficients { get; set; }
        public List<BattleRatingPlaceCoefficient> RatingPlaceCoefficients { get; set; }
        public List<BattleRatingReward> RatingRewards { get; set; }
        public List<BattleRatingSquadCoefficient> RatingSquadCoefficients { get; set; }
        public List<BattleSoftCurrencyLevelCoefficient> SoftCurrencyLevelCoefficients { get; set; }
        public List<BattleSoftCurrencyPlaceCoefficient> SoftCurrencyPlaceCoefficients { get; set; }

        /// <summary>
        /// With a duplicated level, the entry that comes first in list order decides the result; an
        /// unknown level gives 0.
        /// </summary>
        public double GetSoftCurrencyLevelCoefficient(int level)
        {
            return SoftCurrencyLevelCoefficients.FirstOrDefault(x => x.Level == level)?.Value ?? 0;
        }

        public double GetSoftCurrencyPlaceCoefficient(int place)
        {
            return SoftCurrencyPlaceCoefficients.FirstOrDefault(x => x.Place == place)?.Value ?? 0;
        }

        /// <summary>
        /// Compares the argument with DeathOrder, not with Place, so the value passed in is matched
        /// against an entry's death order. No match gives 0.
        /// </summary>
        public double GetRatingReward(int place)
        {
            return RatingRewards.FirstOrDefault(x => x.DeathOrder == place)?.Value ?? 0;
        }

        public double GetRatingPlaceCoefficient(int place)
        {
            return RatingPlaceCoefficients.FirstOrDefault(x => x.Place == place)?.Value ?? 0;
        }

        /// <summary>
        /// Matches teammates against FriendsAmount exactly. A squad size with no entry returns 0.
        /// </summary>
        public double GetCooperativeCoefficient(int teammates)
        {
            return RatingSquadCoefficients.FirstOrDefault(x => x.FriendsAmount == teammates)?.Value ?? 0;
        }

        /// <summary>
        /// Sorts the brackets by UpperBracket and returns the first bound that is not below the
        /// rating. Ratings above every bound take the highest bracket's value. With bounds 500
        /// (2.0) and 1000 (1.0), rating 500 gives 2.0, while 700 and 1500 both give 1.0. No
        /// brackets gives 0.
        /// </summary>
        public double GetRatingBracketCoefficient(double rating)
        {
            BattleRatingBracketCoefficient lastCoeff = null;

            foreach (var coeff in RatingBracketCoefficients.OrderBy(x => x.UpperBracket))
            {
                if (rating <= coeff.UpperBracket)
                {
                    return coeff.Value;
                }

                lastCoeff = coeff;
            }

            return lastCoeff?.Value ?? 0;
        }
    }
}
