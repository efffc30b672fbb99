/*
 * Matches armor attributes and modifiers by weapon category; Params stores the category on this
 * instance and returns it, so one object can be reconfigured per lookup.
 */
using Design.Model.Enums;
using Design.Model.Entity.Attributes.Character;
using Design.Model.Entity.Modifiers.Character;

namespace Design.Model.Unity.Attributes
{
    class ArmorPredicate : IPredicate<ArmorAttribute, ArmorModifier>
    {
        private WeaponCategory _weaponCategory;

        public bool Match(ArmorAttribute attribute)
        {
            return attribute.WeaponCategory == _weaponCategory;
        }

        public bool Match(ArmorModifier modifier)
        {
            return modifier.WeaponCategory == _weaponCategory;
        }

        /// <summary>
        /// Overwrites the stored category, so call it before each Match.
        /// </summary>
        public ArmorPredicate Params(WeaponCategory weaponCategory)
        {
            _weaponCategory = weaponCategory;
            return this;
        }
    }
}
