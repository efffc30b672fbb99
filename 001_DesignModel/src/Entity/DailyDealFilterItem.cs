/*
 * Player filters that can be attached to a daily deal or a special offer segment, one subclass per
 * condition. Each subclass adds its own bounds and overrides ToString to render them as short
 * text, mostly a "min - max" pair. Conditions with nothing to show give an empty string.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Base;
using Design.Model.Entity.Market;

namespace Design.Model.Entity
{
    /// <summary>
    /// Both owner ids are nullable, so as far as this type enforces, a filter row may belong to a
    /// daily deal, a segment, or neither.
    /// </summary>
    public abstract class FilterItem : DbEntity
    {
        #region Properties

        public DailyDeal DailyDeal { get; set; }
        public int? DailyDealId { get; set; }

        public SpecialOfferSegment SpecialOfferSegment { get; set; }
        public int? SpecialOfferSegmentId { get; set; }

        #endregion
    }

    public class PlayerLevelFilterItem : FilterItem
    {
        #region Properties

        public int MinLevel { get; set; }
        public int MaxLevel { get; set; }

        #endregion

        #region Overrides

        public override String ToString()
        {
            // Levels 5 and 10 render as "5 - 10".
            return String.Format("{0} - {1}", MinLevel, MaxLevel);
        }

        #endregion
    }

    public class NoPaymentsFilterItem : FilterItem
    {
        public override String ToString()
        {
            // This filter has no parameters, so its text form is empty.
            return String.Empty;
        }
    }

    public class NoPaymentsForPeriodFilterItem : FilterItem
    {
        #region Properties

        public TimeSpan Period { get; set; }

        #endregion

        #region Overrides

        public override String ToString()
        {
            // Uses TimeSpan's default format, so a 3-day period shows as "3.00:00:00".
            return Period.ToString();
        }

        #endregion
    }

    public class HasAnyPaymentFilterItem : FilterItem
    {
        #region Properties

        public int MinNumber { get; set; }

        #endregion

        #region Overrides

        public override String ToString()
        {
            // A minimum below 2 yields empty text, so 0 and 1 look the same; a minimum of 3 gives
            // "Min 3".
            return MinNumber < 2 ? String.Empty : String.Format("Min {0}", MinNumber);
        }

        #endregion
    }

    public class HasSpecificPaymentFilterItem : FilterItem
    {
        #region Properties

        /// <summary>
        /// Column names are set explicitly, and the other sum-range filters below declare the same
        /// MinSum and MaxSum columns.
        /// </summary>
        [Column("MinSum")]
        public Double MinSum { get; set; }
        [Column("MaxSum")]
        public Double MaxSum { get; set; }

        #endregion

        #region Overrides

        public override String ToString()
        {
            // String.Format uses the current culture here, so 9.99 may show with a comma as the
            // decimal separator.
            return String.Format("{0} - {1}", MinSum, MaxSum);
        }

        #endregion
    }

    public class DaysAfterRegistrationFilterItem : FilterItem
    {
        #region Properties

        public Int32 MinDays { get; set; }
        public Int32 MaxDays { get; set; }

        #endregion

        #region Overrides

        public override String ToString()
        {
            return String.Format("{0} - {1}", MinDays, MaxDays);
        }

        #endregion
    }

    public class OverallPaymentsSummaryFilterItem : FilterItem
    {
        #region Properties

        [Column("MinSum")]
        public Double MinSum { get; set; }
        [Column("MaxSum")]
        public Double MaxSum { get; set; }

        #endregion

        #region Overrides

        public override String ToString()
        {
            return String.Format("{0} - {1}", MinSum, MaxSum);
        }

        #endregion
    }

    public class OverallPaymentsAverageFilterItem : FilterItem
    {
        #region Properties

        [Column("MinSum")]
        public Double MinSum { get; set; }
        [Column("MaxSum")]
        public Double MaxSum { get; set; }

        #endregion

        #region Overrides

        public override String ToString()
        {
            return String.Format("{0} - {1}", MinSum, MaxSum);
        }

        #endregion
    }
}
