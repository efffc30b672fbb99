/*
 * Rewardable game items stored under a loot item, one subclass per kind. Each subclass fixes its
 * Type through an unmapped override and formats itself as text for display; countable kinds share
 * an Amount column. Clone copies an item field by field and detaches it from its loot item so the
 * copy can be attached elsewhere.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Base;
using Design.Model.Enums;

namespace Design.Model.Entity
{
    public abstract class GameItem : DesignEntity, ICloneable
    {
        #region Properties

        /// <summary>
        /// Each subclass computes this and it is excluded from mapping, so the kind comes from the
        /// concrete class rather than a stored value.
        /// </summary>
        [NotMapped]
        public abstract GameItemType Type { get; }

        #endregion

        #region Public

        public abstract String GetStringFormatted();

        public LootItem LootItem { get; set; }
        public int LootItemId { get; set; }

        #endregion

        #region ICloneable

        public Object Clone()
        {
            // MemberwiseClone is shallow: references such as Material or OutfitLevel still point
            // to the same objects as in the original.
            var aClone = (GameItem)MemberwiseClone();

            // Clearing the id and the loot link makes the copy a new, unattached item; keeping
            // them would tie it to the original's loot item.
            aClone.Id = 0;
            aClone.LootItemId = 0;
            aClone.LootItem = null;

            return aClone;
        }

        #endregion
    }

    public abstract class CountableGameItem : GameItem
    {
        #region Properties

        /// <summary>
        /// This explicit column name is shared by every countable subclass.
        /// </summary>
        [Column("Amount")]
        public int Amount { get; set; }

        #endregion
    }

    public class CurrencyGameItem : CountableGameItem
    {
        #region Properties

        public Currency Currency { get; set; }

        public override GameItemType Type
        {
            get { return GameItemType.Currency; }
        }

        #endregion

        #region Overrides

        public override string GetStringFormatted()
        {
            return String.Format("{0} {1}", Amount, Currency);
        }

        #endregion
    }

    public class MaterialGameItem : CountableGameItem
    {
        #region Properties

        public Material Material { get; set; }
        public int? MaterialId { get; set; }

        public override GameItemType Type
        {
            get { return GameItemType.Material; }
        }

        #endregion

        #region Overrides

        public override String GetStringFormatted()
        {
            // An item with no material id renders as a dash, whatever its Amount.
            if (!MaterialId.HasValue)
            {
                return "-";
            }

            // An id without a loaded Material gives the amount followed by an empty name, for
            // example "5 ".
            return String.Format("{0} {1}", Amount, Material?.DesignName);
        }

        #endregion
    }

    public class OutfitGameItem : GameItem
    {
        #region Properties

        public OutfitLevel OutfitLevel { get; set; }
        public int? OutfitLevelId { get; set; }

        public override GameItemType Type
        {
            get { return GameItemType.Outfit; }
        }

        #endregion

        #region Overrides

        public override String GetStringFormatted()
        {
            if (!OutfitLevelId.HasValue)
            {
                return "-";
            }

            // Level 3 of an outfit named Coat renders as "Coat 3 lvl"; Outfit must be loaded
            // whenever OutfitLevel is.
            return String.Format("{0} {1} lvl", OutfitLevel?.Outfit.DesignName, OutfitLevel?.Level);
        }

        #endregion
    }

    public class ExperienceGameItem : CountableGameItem
    {
        #region Properties

        public override GameItemType Type
        {
            get { return GameItemType.Experience; }
        }

        #endregion

        #region Overrides

        public override String GetStringFormatted()
        {
            // An Amount of 250 gives "250 Xp".
            return string.Format("{0} Xp", Amount);
        }

        #endregion
    }

    public class TokenGameItem : CountableGameItem
    {
        #region Properties

        public override GameItemType Type
        {
            get { return GameItemType.Token; }
        }

        #endregion

        #region Overrides

        public override String GetStringFormatted()
        {
            return string.Format("{0} Token(s)", Amount);
        }

        #endregion
    }

    public class BoosterGameItem : CountableGameItem
    {
        #region Properties

        public BoosterQuality BoosterQuality { get; set; }
        public int? BoosterQualityId { get; set; }

        public override GameItemType Type
        {
            get { return GameItemType.Booster; }
        }

        #endregion

        #region Overrides

        public override String GetStringFormatted()
        {
            if (!BoosterQualityId.HasValue)
            {
                return "-";
            }

            // Shows the amount, the booster name and the quality's Order in brackets, for example
            // "2 Shield [1]"; Booster must be loaded along with BoosterQuality.
            return String.Format("{0} {1} [{2}]", Amount, BoosterQuality?.Booster.DesignName, BoosterQuality?.Order);
        }

        #endregion
    }

    public class UpgradePointGameItem : CountableGameItem
    {
        #region Properties

        public override GameItemType Type
        {
            get { return GameItemType.UpgradePoint; }
        }

        #endregion

        #region Overrides

        public override String GetStringFormatted()
        {
            return string.Format("{0} Upgrade point(s)", Amount);
        }

        #endregion
    }
}
