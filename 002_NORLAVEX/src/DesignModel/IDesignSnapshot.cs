/*
 * Declares the read-only view of game design data that client code reads: lists of design entities
 * such as weapons, ammo, outfits, quests, market bundles and booster data, plus single settings
 * objects for character, battle, matchmaking, camera and social rules. Create is the only method;
 * it takes a Design.Model.DesignSnapshot, and the get-only members offer no other way to supply
 * data. INamedEntity is a separate small contract for entities that carry a design name and design
 * notes.
 */
using System.Collections.Generic;
using Design.Model.Entity;
using Design.Model.Entity.Attributes;
using Design.Model.Entity.Market;
using Design.Model.Entity.Modifiers;
using Design.Model.Entity.Quest;
using Design.Model.Entity.Settings;

namespace NORLAVEX.DesignModel
{
    public interface IDesignSnapshot
    {
        List<Attribute> Attributes { get; }
        List<Ammo> Ammos { get; }
        List<Backpack> Backpacks { get; }
        List<AccessoryObject> AccessoryObjects { get; }
        List<GameItem> GameItems { get; }
        List<Levelup> Levelups { get; }
        List<Loot> Loots { get; }
        List<Modifier> Modifiers { get; }
        List<Outfit> Outfits { get; }
        List<OutfitLevel> OutfitLevels { get; }
        List<Map> Maps { get; }
        List<StandardQuest> StandardQuests { get; }
        List<StandardQuestLevel> StandardQuestLevels { get; }
        List<StandardQuestTarget> StandardQuestTargets { get; }
        List<UpgradeLevel> UpgradeLevels { get; }
        List<Upgrade> Upgrades { get; }
        List<Weapon> Weapons { get; }
        List<Booster> Boosters { get; }
        List<MedicalKit> MedicalKits { get; }
        List<SteamKit> SteamKits { get; }
        /// <summary>
        /// One of only two collections with a public setter, so callers may replace the whole list,
        /// not just edit its contents.
        /// </summary>
        List<Message> Messages { get; set; }
        CharacterInitialSettings CharacterInitialSettings { get; }
        CharacterLevelupSettings CharacterLevelupSettings { get; }
        DailyBonusSettings DailyBonusSettings { get; }
        MatchMakingSoloSettings MatchMakingSoloSettings { get; }
        BattleRulesSettings BattleRulesSettings { get; }
        ClientCameraSettings ClientCameraSettings { get; }
        FacebookSettings FacebookSettings { get; }
        List<Blueprint> Blueprints { get; }
        List<Material> Materials { get; }
        List<MaterialType> MaterialTypes { get; }
        /// <summary>
        /// Settable like Messages; any code still holding the old list will not see a list assigned
        /// here.
        /// </summary>
        List<Skin> Skins { get; set; }
        RateUsSettings RateUsSettings { get; }
        List<SpecialOffer> SpecialOffers { get; }
        List<DailyDeal> DailyDeals { get; }
        List<HardCurrencyBundle> HardCurrencyBundles { get; }
        List<SoftCurrencyBundle> SoftCurrencyBundles { get; }
        GameGlobalSettings GameGlobalSettings { get; }
        QuestSettings QuestSettings { get; }
        TutorialSettings TutorialSettings { get; }
        List<InteractiveObject> InteractiveObjects { get; }
        BetSoloSettings BetSoloSettings { get; }
        BetSquadSettings BetSquadSettings { get; }
        CommonSquadSettings CommonSquadSettings { get; }
        SocialSettings SocialSettings { get; }
        
        List<BoosterSlot> BoosterSlots { get; }
        List<BoosterType> BoosterTypes { get; }
        List<BoosterQuality> BoosterQualities { get; }
        List<BoosterSlotType> BoosterSlotTypes { get; }

        void Create(Design.Model.DesignSnapshot designSnapshot);
    }

    /// <summary>
    /// Separate contract for entities that expose two read-only strings, a design name and design
    /// notes.
    /// </summary>
    public interface INamedEntity
    {
        string DesignName { get; }
        string DesignNotes { get; }
    }
}
