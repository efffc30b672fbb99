/*
 * Describes one kit item, medical or steam, built from its design model. Each public constructor
 * first runs the private one, which records the type and ids and builds the localization keys. It
 * then stores its model and takes LootWeight from the model's ValueTier. Only the matching
 * MedicalKit or SteamKit property is set, and the other stays null.
 */
using System;
using Design.Model.Entity;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.Inventory
{
    public class Kit
    {
        public Kit(int runtimeId, MedicalKit model) : this(runtimeId, KitType.Medical, model)
        {
            MedicalKit = model;

            LootWeight = model.ValueTier;
        }

        public Kit(int runtimeId, SteamKit model) : this(runtimeId, KitType.Steam, model)
        {
            SteamKit = model;
            
            LootWeight = model.ValueTier;
        }

        private Kit(int runtimeId, KitType type, Design.Model.Base.LocalizedEntity localizedEntity)
        {
            Type = type;
            RuntimeId = runtimeId;
            DesignId = localizedEntity.Id;

            string localizationKeyPrefix;
            switch (type)
            {
                case KitType.Medical: localizationKeyPrefix = "MedicalKit"; break;
                case KitType.Steam: localizationKeyPrefix = "SteamKit"; break;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            var localizationId = localizedEntity.LocalizationId;
            // Keys follow the form prefix.localizationId.suffix: a medical kit with localization
            // id 12 gets MedicalKit.12.Name and MedicalKit.12.Description.
            NameLocalizationKey = localizationKeyPrefix + "." + localizationId + ".Name";
            DescriptionLocalizationKey = localizationKeyPrefix + "." + localizationId + ".Description";
        }

        public int RuntimeId { get; }
        public int DesignId { get; }
        public KitType Type { get; }
        public MedicalKit MedicalKit { get; }
        public SteamKit SteamKit { get; }
        public string NameLocalizationKey { get; }
        public string DescriptionLocalizationKey { get; }
        public int LootWeight { get; }
    }
}
