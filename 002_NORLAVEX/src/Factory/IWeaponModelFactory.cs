/*
 * Declares the weapon-model factory: Zenject's IFactory turns three ints into an IWeaponModel, and
 * FillAttributesInfo fills a model from weapon attributes.
 */
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Battle.Weapon.DTO;
using Design.Model.Unity.Attributes;
using Zenject;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Factory for producing weapon models
    /// </summary>
    public interface IWeaponModelFactory : IFactory<int, int, int, IWeaponModel>
    {
        void FillAttributesInfo(IWeaponModel model, WeaponAttributes weaponAttributes);
    }
}
