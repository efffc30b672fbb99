/*
 * Turns a design weapon entry into a runtime weapon model in two stages. Create looks up the
 * design entry by id, builds the concrete model for its behaviour and copies the base design
 * fields. FillAttributesInfo is called later, once attributes have been computed, and writes
 * combat values into the same model. WeaponFactory casts to the concrete type chosen in Create, so
 * the two behaviour switches must agree.
 */
using System;
using NORLAVEX.Battle.Inventory;

namespace NORLAVEX.Factory
{
    using Battle.Weapon;
    using DesignModel;
    using Battle.Weapon.Domain;
    using Battle.Weapon.Melee.Model;
    using Battle.Weapon.Range.Model;
    using Design.Model.Entity;
    using Design.Model.Enums;
    using UnityEngine;
    using Battle.Weapon.DTO;
    using Design.Model.Unity.Attributes;
    using Ammo = NORLAVEX.Battle.Inventory.Ammo;
    using Zenject;
    using Weapon = Design.Model.Entity.Weapon;


    public class WeaponModelFactory : IWeaponModelFactory, IFactory<int, int, int, IWeaponModel>
    {
        private readonly IDesignSnapshot _designSnapshot;

        public WeaponModelFactory(IDesignSnapshot designSnapshot)
        {
            _designSnapshot = designSnapshot;
        }

        public IWeaponModel Create(int designId, int runtimeId, int chargedAmmo)
        {
            // Takes the first weapon whose Id matches; when none does, it logs an error and
            // returns null instead of throwing.
            Weapon designModel = _designSnapshot.Weapons.Find(weapon => weapon.Id == designId);

            if (designModel == null)
            {
                Debug.LogError(String.Format("weapon id not found in design model: {0}", designId));
                return null;
            }

            IWeaponModel model;

            // Built for every behaviour, though the melee branch does not pass it on.
            var ammo = new Ammo(designModel.Ammo);

            switch (designModel.Behavior)
            {
                case Design.Model.Enums.WeaponBehavior.Melee:
                    model = GetMeleeModel(designModel);
                    break;
                case Design.Model.Enums.WeaponBehavior.Single:
                    model = GetSingleShootModel(designModel, ammo, chargedAmmo);
                    break;
                case Design.Model.Enums.WeaponBehavior.Scatter:
                    model = GetScatterShootModel(designModel, ammo, chargedAmmo);
                    break;
                case Design.Model.Enums.WeaponBehavior.Automatic:
                    model = GetAutomaticModel(designModel, ammo, chargedAmmo);
                    break;
                // Explosive weapons reuse the single-shot model, and
                // WeaponFactory.GetExplosiveWeapon relies on this when it casts to
                // SingleShootModel.
                case Design.Model.Enums.WeaponBehavior.Explosive:
                    model = GetSingleShootModel(designModel, ammo, chargedAmmo);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(designModel.Behavior), designModel.Behavior,
                        $"unknown weapon behavior: {designModel.Behavior}");
            }

            // The runtime id is set after the switch, so every model type receives it the same
            // way.
            model.RuntimeId = runtimeId;

            return model;
        }

        /// <summary>
        /// General fields are written first, then extra fields chosen by the model's runtime type,
        /// so a later branch can override an earlier value.
        /// </summary>
        public void FillAttributesInfo(IWeaponModel model, WeaponAttributes weaponAttributes)
        {
            model.EnhancedShotBonus = weaponAttributes.EnhancedShotBonus;
            model.EnhancedShotTime = weaponAttributes.EnhancedShotTime;
            model.DamagePerShot = weaponAttributes.DamagePerShot;
            model.MaxRange = weaponAttributes.Range;
            model.TimeBetweenShoot = weaponAttributes.TimeBetweenShots;
            // The delay is always reset to zero, whatever the attributes hold.
            model.DelayBeforeShoot = 0;
            model.SwitchTime = weaponAttributes.SwitchTime;
            model.DismissAngle = weaponAttributes.DismissAngle;
            model.CameraScale = weaponAttributes.CameraScale;
            model.AimMoveEffect.UpdateValue(weaponAttributes.SlowAimShot);
            model.ReloadMoveEffect.UpdateValue(weaponAttributes.SlowReload);
            // Shot slowdown takes both a duration and a strength, unlike the aim and reload
            // effects.
            model.ShootMoveEffect.UpdateValue(weaponAttributes.SlowAfterShotTime, weaponAttributes.SlowAfterShot);
            model.AutoTargetRangeOn = weaponAttributes.AutoTargetRangeOn;
            model.AutoTargetRangeOff = weaponAttributes.AutoTargetRangeOff;
            model.AutoTargetAccuracy = weaponAttributes.AutoTargetAccuracy;

            model.AimAccuracy = weaponAttributes.AimAccuracy;
            model.SnipeSmoothTime = weaponAttributes.SnipeSmoothTime;
            model.SnipeResetTime = weaponAttributes.SnipeResetTime;
            model.SnipeDistance = weaponAttributes.SnipeDistance;
            // Angle is twice the spread while SpreadAngle, set below for ranged models, keeps the
            // raw value: a spread of 15 gives Angle 30.
            model.Angle = weaponAttributes.SpreadAngle * 2f;

            model.CriticalHitChance = weaponAttributes.CriticalHitChance;
            model.AimCriticalHitChance = weaponAttributes.AimCriticalHitChance;
            model.CriticalHitFactor = weaponAttributes.CriticalHitFactor;
            model.ScratchHitChance = weaponAttributes.ScratchHitChance;
            model.ScratchHitFactor = weaponAttributes.ScratchHitFactor;
            model.ScratchHitDistance = weaponAttributes.ScratchHitDistance;

            var meleeModel = model as IMeleeWeaponModel;
            if (meleeModel != null)
            {
                // Overrides the value written above, so melee models end with an auto-target
                // accuracy of 1; this must stay after the general assignment.
                meleeModel.AutoTargetAccuracy = 1;
            }

            var rangeModel = model as IRangedWeaponModel;
            if (rangeModel != null)
            {
                rangeModel.ProjectileSpeed = weaponAttributes.ProjectileSpeed;
                rangeModel.ReloadTime = weaponAttributes.ReloadTime;
                // If the attribute value has a fraction, the cast drops it, e.g. 7.9 becomes 7.
                rangeModel.MagazineSize = (int)weaponAttributes.MagazineSize;
                // The sniper camera scale reuses the snipe distance value.
                rangeModel.CameraScaleSniper = weaponAttributes.SnipeDistance;
                rangeModel.SpreadAngle = weaponAttributes.SpreadAngle;
            }

            // Only scatter models get ammo per shot, with the same dropping of any fraction.
            var scatterWeaponModel = model as ScatterShootModel;
            if (scatterWeaponModel != null)
            {
                scatterWeaponModel.AmmoPerShoot = (int)weaponAttributes.AmmoPerShot;
            }
        }

        private IWeaponModel GetMeleeModel(Design.Model.Entity.Weapon designModel)
        {
            var model = new MeleeWeaponModel(designModel.AnimationType);
            FillBaseAttributes(model, designModel);
            return model;
        }

        private IWeaponModel GetSingleShootModel(Design.Model.Entity.Weapon weaponModel, Ammo ammo, int chargedAmmo)
        {
            var model = new SingleShootModel(weaponModel.Category, weaponModel.AnimationType, ammo, chargedAmmo);
            FillBaseAttributes(model, weaponModel);

            return model;
        }

        private IWeaponModel GetAutomaticModel(Design.Model.Entity.Weapon weaponModel, Ammo ammo, int chargedAmmo)
        {
            var model = new AutomaticWeaponModel(weaponModel.Category, weaponModel.AnimationType, ammo, chargedAmmo);
            FillBaseAttributes(model, weaponModel);

            return model;
        }

        private IWeaponModel GetScatterShootModel(Design.Model.Entity.Weapon designModel, Ammo ammo, int chargedAmmo)
        {
            var model = new ScatterShootModel(designModel.AnimationType, ammo, chargedAmmo);
            FillBaseAttributes(model, designModel);

            return model;
        }

        /// <summary>
        /// Every Get...Model helper calls this; the WeaponInfo built from the design Id is what
        /// GetWeapon later hands to the attributes calculator.
        /// </summary>
        private void FillBaseAttributes(IWeaponModel model, Design.Model.Entity.Weapon designModel)
        {
            model.Category = designModel.Category;
            model.WeaponAnimationType = designModel.AnimationType;
            model.WeaponBehavior = designModel.Behavior;
            model.AssetName = designModel.AssetName;
            model.ProjectileAssetName = designModel.ProjectileAssetName;
            model.EnhancedType = designModel.EnhancedType;
            model.AimType = designModel.AimType;
            model.WeaponInfo = new Attributes.WeaponInfo(designModel.Id);
            model.NameLocalizationKey = designModel.GetLocalizationField(LocalizationField.Name);
            // Loot weight comes from the design value tier.
            model.LootWeight = designModel.ValueTier;
        }
    }
}
