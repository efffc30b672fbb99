/*
 * Typed float properties over the keyed store inherited from
 * AttributesBase<CharacterAttributeType>: each property reads through Get and writes through Set
 * for one enum key, so a property and a direct Get or Set on that key see the same value. Armor
 * alone bypasses that store and lives in its own per-weapon-category dictionary.
 */
using System.Collections.Generic;
using Design.Model.Enums;

namespace Design.Model.Unity.Attributes
{
    public class CharacterAttributes : AttributesBase<CharacterAttributeType>
    {
        /// <summary>
        /// HealthMax maps to the Health key; no separate maximum key is used.
        /// </summary>
        public float HealthMax
        {
            get => Get(CharacterAttributeType.Health);
            set => Set(CharacterAttributeType.Health, value);
        }
        /// <summary>
        /// RegenAmount and RegenSpeed use two distinct keys, HealthRegen and HealthRegenSpeed, so
        /// setting one leaves the other unchanged.
        /// </summary>
        public float RegenAmount
        {
            get => Get(CharacterAttributeType.HealthRegen);
            set => Set(CharacterAttributeType.HealthRegen, value);
        }
        public float RegenSpeed
        {
            get => Get(CharacterAttributeType.HealthRegenSpeed);
            set => Set(CharacterAttributeType.HealthRegenSpeed, value);
        }
        public float ActionSpeed
        {
            get => Get(CharacterAttributeType.ActionSpeed);
            set => Set(CharacterAttributeType.ActionSpeed, value);
        }
        public float MoveSpeed
        {
            get => Get(CharacterAttributeType.MoveSpeed);
            set => Set(CharacterAttributeType.MoveSpeed, value);
        }
        /// <summary>
        /// MedicalKitBonus and SteamKitBonus are independent keys of their own.
        /// </summary>
        public float MedicalKitBonus
        {
            get => Get(CharacterAttributeType.MedicalKitBonus);
            set => Set(CharacterAttributeType.MedicalKitBonus, value);
        }
        public float SteamKitBonus
        {
            get => Get(CharacterAttributeType.SteamKitBonus);
            set => Set(CharacterAttributeType.SteamKitBonus, value);
        }
        public float RadarRange
        {
            get => Get(CharacterAttributeType.RadarRange);
            set => Set(CharacterAttributeType.RadarRange, value);
        }
        /// <summary>
        /// DetectDistance and HideDistance are two keys, read and written separately.
        /// </summary>
        public float DetectDistance
        {
            get => Get(CharacterAttributeType.DetectDistance);
            set => Set(CharacterAttributeType.DetectDistance, value);
        }
        public float HideDistance
        {
            get => Get(CharacterAttributeType.HideDistance);
            set => Set(CharacterAttributeType.HideDistance, value);
        }
        public float HideTime
        {
            get => Get(CharacterAttributeType.HideTime);
            set => Set(CharacterAttributeType.HideTime, value);
        }
        public float RotationSmoothTime
        {
            get => Get(CharacterAttributeType.RotationSmoothTime);
            set => Set(CharacterAttributeType.RotationSmoothTime, value);
        }
        public float Acceleration
        {
            get => Get(CharacterAttributeType.Acceleration);
            set => Set(CharacterAttributeType.Acceleration, value);
        }
        /// <summary>
        /// Getter-only, so the dictionary instance cannot be replaced, but any caller can still
        /// add, change or clear its entries.
        /// </summary>
        public Dictionary<WeaponCategory, float> Armor { get; } = new Dictionary<WeaponCategory, float>();
        /// <summary>
        /// Unknown categories return 0, because TryGetValue leaves its out value at default(float)
        /// when the key is missing; its bool result is not needed.
        /// </summary>
        public float GetArmor(WeaponCategory weaponCategory)
        {
            Armor.TryGetValue(weaponCategory, out var result);
            return result;
        }
        /// <summary>
        /// SoftCurrencyProgression through XpProgression each map to the key of the same name in
        /// the inherited store.
        /// </summary>
        public float SoftCurrencyProgression
        {
            get => Get(CharacterAttributeType.SoftCurrencyProgression);
            set => Set(CharacterAttributeType.SoftCurrencyProgression, value);
        }
        public float HardCurrencyProgression
        {
            get => Get(CharacterAttributeType.HardCurrencyProgression);
            set => Set(CharacterAttributeType.HardCurrencyProgression, value);
        }
        public float RatingProgression
        {
            get => Get(CharacterAttributeType.RatingProgression);
            set => Set(CharacterAttributeType.RatingProgression, value);
        }
        public float XpProgression
        {
            get => Get(CharacterAttributeType.XpProgression);
            set => Set(CharacterAttributeType.XpProgression, value);
        }
    }
}
