/*
 * Items of a loot pattern, one subclass per kind of loot: weapon, material, medical kit, steam
 * kit, ammo, backpack and grenade. Each subclass links an optional entity by nullable id and
 * reports a Group and Name computed on the fly; Name is that entity's design name. Weapons take
 * their group from the weapon's category, the others from a fixed loot tier item type name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Base;
using Design.Model.Entity.Accessories;
using Design.Model.Enums;

namespace Design.Model.Entity
{
    /// <summary>
    /// Each item belongs to one pattern by required id and carries its own weight.
    /// </summary>
    public abstract class LootPatternItem : DbEntity
    {
        #region Properties

        public int LootPatternId { get; set; }
        public LootPattern LootPattern { get; set; }

        #region Abstract

        /// <summary>
        /// Each subclass computes these rather than storing them.
        /// </summary>
        public abstract string Group { get;}
        public abstract string Name { get; }

        #endregion

        public int Weight { get; set; }

        /// <summary>
        /// Unmapped flag, false unless a subclass overrides it, as WeaponItem does.
        /// </summary>
        [NotMapped]
        public virtual bool RootWeighable => false;

        #endregion
    }

    public class WeaponItem : LootPatternItem
    {
        #region Properties

        public int? WeaponId { get; set; }
        public Weapon Weapon { get; set; }

        #region Overrides

        public override bool RootWeighable => true;

        /// <summary>
        /// The weapon's category name, so weapons split into groups by category, unlike the other
        /// kinds whose group is constant; it is null without a loaded weapon.
        /// </summary>
        public override string Group
            => Weapon?.Category.ToString();

        /// <summary>
        /// Null when no weapon is loaded.
        /// </summary>
        public override string Name
            => Weapon?.DesignName;

        #endregion

        #endregion
    }

    public class MaterialItem : LootPatternItem
    {
        #region Properties

        public int? MaterialId { get; set; }
        public Material Material { get; set; }

        #region Overrides

        /// <summary>
        /// Always the enum name "Material", whatever material is linked.
        /// </summary>
        public override string Group
            => LootTierItemType.Material.ToString();

        public override string Name
            => Material?.DesignName;

        #endregion

        #endregion
    }

    public class MedicalKitItem : LootPatternItem
    {
        #region Properties

        public int? MedicalKitId { get; set; }
        public MedicalKit MedicalKit { get; set; }

        #region Overrides

        /// <summary>
        /// A fixed group from the loot tier item type enum, as with the remaining kinds.
        /// </summary>
        public override string Group
            => LootTierItemType.MedicalKit.ToString();

        public override string Name
            => MedicalKit?.DesignName;

        #endregion

        #endregion
    }

    public class SteamKitItem : LootPatternItem
    {
        #region Properties

        public int? SteamKitId { get; set; }
        public SteamKit SteamKit { get; set; }

        #region Overrides

        public override string Group
            => LootTierItemType.SteamKit.ToString();

        public override string Name
            => SteamKit?.DesignName;

        #endregion

        #endregion
    }

    public class AmmoItem : LootPatternItem
    {
        #region Properties

        public int? AmmoId { get; set; }
        public Ammo Ammo { get; set; }

        #region Overrides

        public override string Group
            => LootTierItemType.Ammo.ToString();

        public override string Name
            => Ammo?.DesignName;

        #endregion

        #endregion
    }

    public class BackpackItem : LootPatternItem
    {
        #region Properties

        public int? BackpackId { get; set; }
        public Backpack Backpack { get; set; }

        #region Overrides

        public override string Group
            => LootTierItemType.Backpack.ToString();

        public override string Name
            => Backpack?.DesignName;

        #endregion

        #endregion
    }

    public class GrenadeItem : LootPatternItem
    {
        #region Properties

        public int? GrenadeId { get; set; }
        public Grenade Grenade { get; set; }

        #region Overrides

        public override string Group
            => LootTierItemType.Grenade.ToString();

        public override string Name
            => Grenade?.DesignName;

        #endregion

        #endregion
    }
}
