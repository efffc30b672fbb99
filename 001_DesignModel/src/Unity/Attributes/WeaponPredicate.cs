/*
 * Matches weapon attributes by type alone but modifiers by type and weapon category, so a modifier
 * applies only to its category while the base attribute is found for any category.
 */
using Design.Model.Entity.Attributes;
using Design.Model.Entity.Modifiers;
using Design.Model.Enums;

namespace Design.Model.Unity.Attributes
{
    class WeaponPredicate : IPredicate<WeaponAttribute, WeaponModifier>
    {
        private WeaponAttributeType _attributeType;
        private WeaponCategory _weaponCategory;

        public bool Match(WeaponAttribute attribute)
        {
            return attribute.Type == _attributeType;
        }

        public bool Match(WeaponModifier modifier)
        {
            return modifier.Type == _attributeType && modifier.WeaponCategory == _weaponCategory;
        }

        /// <summary>
        /// Sets both fields on this instance and returns it.
        /// </summary>
        public WeaponPredicate Params(WeaponAttributeType attributeType, WeaponCategory weaponCategory)
        {
            _attributeType = attributeType;
            _weaponCategory = weaponCategory;
            return this;
        }
    }
}
