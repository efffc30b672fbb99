/*
 * Solo battle reward tuning: scalar coefficients for experience, rating and soft currency, plus
 * four coefficient tables. The level and place lookups return the Value of the first entry whose
 * key matches exactly, or 0 when none does. The bracket lookup picks a value by rating threshold.
 * The constructor creates every table empty, so lookups on a new instance return 0 instead of
 * throwing.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Design.Model.Entity.Settings
{
    public class BattleRewardsSoloSettings : SettingObject
    {
        public BattleRewardsSoloSettings()
        {
            RatingBracketCoefficients = new List<BattleRatingBracketCoefficient>();
            RatingPlaceCoefficients = new List<BattleRatingPlaceCoefficient>();
            SoftCurrencyLevelCoefficients = new List<BattleSoftCurrencyLevelCoefficient>();
            SoftCurrencyPlaceCoefficients = new List<BattleSoftCurrencyPlaceCoefficient>();
        }

        /// <summary>
        /// Each Column attribute repeats the property name, so the database column name is fixed
        /// explicitly.
        /// </summary>
        [Column("XpConstant")]
        public double XpConstant { get; set; }

        [Column("XpProgressionCoefficient")]
        public double XpProgressionCoefficient { get; set; }

        [Column("XpDamageCoefficient")]
        public double XpDamageCoefficient { get; set; }

        [Column("XpKillsCoefficient")]
        public double XpKillsCoefficient { get; set; }

        [Column("RatingDamageCoefficient")]
        public double RatingDamageCoefficient { get; set; }

        [Column("RatingKillsCoefficient")]
        public double RatingKillsCoefficient { get; set; }
        
        [Column("SoftCurrencyConstant")]
        public double SoftCurrencyConstant { get; set; }

        [Column("SoftCurrencyProgressionCoefficient")]
        public double SoftCurrencyProgressionCoefficient { get; set; }

        [Column("SoftCurrencyDamageCoefficient")]
        public double SoftCurrencyDamageCoefficient { get; set; }

        [Column("SoftCurrencyKillsCoefficient")]
        public double SoftCurrencyKillsCoefficient { get; set; }

        public List<BattleRatingBracketCoefficient> RatingBracketCoefficients { get; set; }
        public List<BattleRatingPlaceCoefficient> RatingPlaceCoefficients { get; set; }
        public List<BattleSoftCurrencyLevelCoefficient> SoftCurrencyLevelCoefficients { get; set; }
        public List<BattleSoftCurrencyPlaceCoefficient> SoftCurrencyPlaceCoefficients { get; set; }

        /// <summary>
        /// FirstOrDefault stops at the first match, so when two entries share a level the earlier
        /// one in list order wins. A missing level yields 0, not an error.
        /// </summary>
        public double GetSoftCurrencyLevelCoefficient(int level)
        {
            return SoftCurrencyLevelCoefficients.FirstOrDefault(x => x.Level == level)?.Value ?? 0;
        }

        public double GetSoftCurrencyPlaceCoefficient(int place)
        {
            return SoftCurrencyPlaceCoefficients.FirstOrDefault(x => x.Place == place)?.Value ?? 0;
        }

        public double GetRatingPlaceCoefficient(int place)
        {
            return RatingPlaceCoefficients.FirstOrDefault(x => x.Place == place)?.Value ?? 0;
        }

        /// <summary>
        /// Walks the brackets in ascending UpperBracket order and returns the first one whose bound
        /// is at or above the rating. With bounds 100 (1.5) and 200 (1.2), rating 100 gives 1.5 and
        /// 150 gives 1.2. Rating 250 is above every bound and falls back to the highest bracket,
        /// 1.2. An empty table gives 0.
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
