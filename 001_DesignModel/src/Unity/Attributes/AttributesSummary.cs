using Design.Model.Entity.Modifiers;
using Design.Model.Unity.Api;
using Attribute = Design.Model.Entity.Attributes.Attribute;

namespace Design.Model.Unity.Attributes
{
    public partial class AttributesBuilder
    {
        /// <summary>
        /// Sums the modifiers that the predicate matches over the four owners of a modifier: the
        /// effective upgrade levels, the current weapons, and the medical and steam kits. Kit
        /// modifiers are scaled by the cached kit bonus.
        /// </summary>
        private void GetModifiersSummary<TAttribute, TModifier>(IPredicate<TAttribute, TModifier> predicate, out float flat, out float percent)
            where TAttribute : Attribute where TModifier : Modifier
        {
            flat = 0;
            percent = 0;

            foreach (var upgradeLevel in _upgradeLevels)
            {
                _model.FindUpgradeLevel(upgradeLevel.Key, upgradeLevel.Value)?.Modifiers.Find(predicate)?.AddValues(ref flat, ref percent);
            }

            foreach (IWeapon weapon in _weapons)
            {
                _model.Weapons.FindById(weapon.DesignId)?.Modifiers.Find(predicate)?.AddValues(ref flat, ref percent);
            }

            foreach (IKit kit in _medicalKits)
            {
                _model.MedicalKits.FindById(kit.DesignId)?.Modifiers.Find(predicate)?.AddValues(ref flat, ref percent, _medicalKitBonus);
            }

            foreach (IKit kit in _steamKits)
            {
                _model.SteamKits.FindById(kit.DesignId)?.Modifiers.Find(predicate)?.AddValues(ref flat, ref percent, _steamKitBonus);
            }
        }
    }
}
