/*
 * Holds one complete set of game design data as plain settable properties, a list per entity kind
 * followed by single settings objects. Nothing here validates or links the data; lookups against
 * it are done by callers such as AttributesBuilder, which reads the weapon, upgrade, upgrade
 * level, upgrade influence and initial character data. No property has an initializer, so every
 * list and settings object stays null until something assigns it.
 */
using System.Collections.Generic;
using Design.Model.Entity;
using Design.Model.Entity.Attributes;
using Design.Model.Entity.Market;
using Design.Model.Entity.Modifiers;
using Design.Model.Entity.Quest;
using Design.Model.Entity.Settings;
using Design.Model.Json;

namespace Design.Model
{
    // WARN: keep all names in sync with models, and using namespaces

    public class DesignSnapshot
    {
        /// <summary>
        /// Like every list here, this has no initializer and is null on a new instance, so code
        /// that enumerates it must run only after the snapshot has been filled.
        /// </summary>
        public List<AccessoryObject> AccessoryObjects { get; set; }
        /// <summary>
        /// Members marked ClientExclude carry that attribute while their neighbours do not; the
        /// attribute is not read in this class, so adding or removing it changes how outside code
        /// treats the member, not how this class behaves.
        /// </summary>
        [ClientExclude] public List<AiPreset> AiPresets { get; set; }
        public List<Ammo> Ammos { get; set; }
        public List<Entity.Attributes.Attribute> Attributes { get; set; }
        public List<Backpack> Backpacks { get; set; }
        public List<BattleResourceReward> BattleResourceRewards { get; set; }
        public List<BattleRatingBracketCoefficient> BattleRatingBracketCoefficients { get; set; }
        public List<BattleRatingPlaceCoefficient> BattleRatingPlaceCoefficients { get; set; }
        public List<BattleRatingReward> BattleRatingRewards { get; set; }
        public List<BattleRatingSquadCoefficient> BattleRatingSquadCoefficients { get; set; }
        public List<BattleSoftCurrencyLevelCoefficient> BattleSoftCurrencyLevelCoefficients { get; set; }
        public List<BattleSoftCurrencyPlaceCoefficient> BattleSoftCurrencyPlaceCoefficients { get; set; }
        public List<Blueprint> Blueprints { get; set; }
        public List<Booster> Boosters { get; set; }
        public List<BoosterQuality> BoosterQualities { get; set; }
        public List<BoosterSlot> BoosterSlots { get; set; }
        public List<BoosterSlotType> BoosterSlotTypes { get; set; }
        public List<BoosterType> BoosterTypes { get; set; }
        public List<Chest> Chests { get; set; }
        public List<DailyBonus> DailyBonuses { get; set; }
        public List<DailyDeal> DailyDeals { get; set; }
        public List<FilterItem> FilterItems { get; set; }
        public List<GameItem> GameItems { get; set; }
        public List<HardCurrencyBundle> HardCurrencyBundles { get; set; }
        public List<Ingredient> Ingredients { get; set; }
        public List<InitialMaterial> InitialMaterials { get; set; }
        public List<InteractiveObject> InteractiveObjects { get; set; }
        /// <summary>
        /// The interactive object pattern, pattern root, pattern item, points config, tier and tier
        /// item lists all carry ClientExclude, as do the matching loot lists further down.
        /// </summary>
        [ClientExclude] public List<InteractiveObjectPattern> InteractiveObjectPatterns { get; set; }
        [ClientExclude] public List<InteractiveObjectPatternRoot> InteractiveObjectPatternRoots { get; set; }
        [ClientExclude] public List<InteractiveObjectPatternItem> InteractiveObjectPatternItems { get; set; }
        [ClientExclude] public List<InteractiveObjectPointsConfig> InteractiveObjectPointsConfigs { get; set; }
        [ClientExclude] public List<InteractiveObjectTier> InteractiveObjectTiers { get; set; }
        [ClientExclude] public List<InteractiveObjectTierItem> InteractiveObjectTierItems { get; set; }
        public List<Levelup> Levelups { get; set; }
        public List<Loot> Loots { get; set; }
        public List<LootItem> LootItems { get; set; }
        [ClientExclude] public List<LootPattern> LootPatterns { get; set; }
        [ClientExclude] public List<LootPatternRoot> LootPatternRoots { get; set; }
        [ClientExclude] public List<LootPatternItem> LootPatternItems { get; set; }
        [ClientExclude] public List<LootPointsConfig> LootPointsConfigs { get; set; }
        [ClientExclude] public List<LootTier> LootTiers { get; set; }
        [ClientExclude] public List<LootTierItem> LootTierItems { get; set; }
        public List<Map> Maps { get; set; }
        public List<MapConfig> MapConfigs { get; set; }
        public List<Material> Materials { get; set; }
        public List<MaterialType> MaterialTypes { get; set; }
        public List<MaterialRecipe> MaterialRecipes { get; set; }
        public List<Message> Messages { get; set; }
        public List<Modifier> Modifiers { get; set; }
        public List<Outfit> Outfits { get; set; }
        public List<OutfitLevel> OutfitLevels { get; set; }
        public List<OutfitSet> OutfitSets { get; set; }
        [ClientExclude] public List<PromoCode> PromoCodes { get; set; }
        public List<RateUsStep> RateUsSteps { get; set; }
        public List<RatingRange> RatingRanges { get; set; }
        public List<Reward> Rewards { get; set; }
        public List<RewardLevel> RewardLevels { get; set; }
        public List<Skin> Skins { get; set; }
        [ClientExclude] public List<SafeZoneConfig> SafeZoneConfigs { get; set; }
        [ClientExclude] public List<SafeZoneStepConfig> SafeZoneStepConfigs { get; set; }
        public List<SoftCurrencyBundle> SoftCurrencyBundles { get; set; }
        public List<SpecialOffer> SpecialOffers { get; set; }
        public List<SpecialOfferSegment> SpecialOfferSegments { get; set; }
        public List<StandardQuest> StandardQuests { get; set; }
        public List<StandardQuestLevel> StandardQuestLevels { get; set; }
        public List<StandardQuestTarget> StandardQuestTargets { get; set; }
        /// <summary>
        /// AttributesBuilder.PreBuild enumerates this list on every build and computes an effective
        /// level for each entry, so it must be non-null before any BuildCharacter or BuildWeapon
        /// call.
        /// </summary>
        public List<Upgrade> Upgrades { get; set; }
        /// <summary>
        /// Upgrade levels are read through FindUpgradeLevelMax in PreBuild; an upgrade for which
        /// that returns null is left out of the builder's level table entirely.
        /// </summary>
        public List<UpgradeLevel> UpgradeLevels { get; set; }
        /// <summary>
        /// Influences are looked up per upgrade against each equipped outfit and booster in
        /// PreBuild, and a missing influence adds zero levels.
        /// </summary>
        public List<UpgradeInfluence> UpgradeInfluences { get; set; }
        /// <summary>
        /// BuildWeapon resolves the weapon it is given by DesignId through FindById on this list;
        /// when no entry matches, the weapon attributes are left as they were.
        /// </summary>
        public List<Weapon> Weapons { get; set; }
        public List<MedicalKit> MedicalKits { get; set; }
        public List<SteamKit> SteamKits { get; set; }

        // singletones
        [ClientExclude] public AiBehaviorSettings AiBehaviorSettings { get; set; }
        /// <summary>
        /// Each settings object from here on is a single instance rather than a list, and like the
        /// lists it starts null.
        /// </summary>
        public BattleRewardsSoloSettings BattleRewardsSoloSettings { get; set; }
        public BattleRewardsSquadSettings BattleRewardsSquadSettings { get; set; }
        public BattleRulesSettings BattleRulesSettings { get; set; }
        public BetSoloSettings BetSoloSettings { get; set; }
        public BetSquadSettings BetSquadSettings { get; set; }
        /// <summary>
        /// Its Attributes list supplies the base value of every character and armor attribute the
        /// builder computes; an attribute with no matching entry starts from 0, so only its flat
        /// modifiers survive in total * (1 + percent) + flat.
        /// </summary>
        public CharacterInitialSettings CharacterInitialSettings { get; set; }
        public CharacterLevelupSettings CharacterLevelupSettings { get; set; }
        public ClientCameraSettings ClientCameraSettings { get; set; }
        public CommonSoloSettings CommonSoloSettings { get; set; }
        public CommonSquadSettings CommonSquadSettings { get; set; }
        public DailyBonusSettings DailyBonusSettings { get; set; }
        public DebugSettings DebugSettings { get; set; }
        public FacebookSettings FacebookSettings { get; set; }
        public GameGlobalSettings GameGlobalSettings { get; set; }
        public LeaderboardSoloSettings LeaderboardSoloSettings { get; set; }
        public LeaderboardSquadSettings LeaderboardSquadSettings { get; set; }
        public MailboxSettings MailboxSettings { get; set; }
        public MatchMakingSoloSettings MatchMakingSoloSettings { get; set; }
        public MatchMakingSquadSettings MatchMakingSquadSettings { get; set; }
        public QuestSettings QuestSettings { get; set; }
        public RateUsSettings RateUsSettings { get; set; }
        public SocialSettings SocilSettings { get; set; }
        public TutorialSettings TutorialSettings { get; set; }
    }
}
