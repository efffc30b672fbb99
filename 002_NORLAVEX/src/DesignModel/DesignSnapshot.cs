/*
 * Holds the client's copy of the design tables and settings, taken from a parsed
 * Design.Model.DesignSnapshot by a call to Create. Until Create runs, every property is null.
 * Create reads the model's members one at a time. Each list member goes through Copy, which gives
 * this object its own list holding the same item objects, and each settings member is taken by
 * reference. So adding to or removing from a list here leaves the model's list as it was, but
 * changing a field of an item or of a settings object shows through both.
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
    /// <summary>
    /// The client's design data, filled once from the snapshot the CDN serves. Each list is a copy of
    /// the model's (empty when the model has none); SocialSettings is the model's SocilSettings.
    /// </summary>
    public sealed class DesignSnapshot : IDesignSnapshot
    {
        /// <summary>
        /// Each list is filled by Create and holds the model's item objects in the model's order;
        /// only the list object itself is new.
        /// </summary>
        public List<Attribute> Attributes { get; private set; }
        public List<Ammo> Ammos { get; private set; }
        public List<Backpack> Backpacks { get; private set; }
        public List<AccessoryObject> AccessoryObjects { get; private set; }
        public List<GameItem> GameItems { get; private set; }
        public List<Levelup> Levelups { get; private set; }
        public List<Loot> Loots { get; private set; }
        public List<Modifier> Modifiers { get; private set; }
        public List<Outfit> Outfits { get; private set; }
        public List<OutfitLevel> OutfitLevels { get; private set; }
        public List<Map> Maps { get; private set; }
        public List<StandardQuest> StandardQuests { get; private set; }
        public List<StandardQuestLevel> StandardQuestLevels { get; private set; }
        public List<StandardQuestTarget> StandardQuestTargets { get; private set; }
        public List<UpgradeLevel> UpgradeLevels { get; private set; }
        public List<Upgrade> Upgrades { get; private set; }
        public List<Weapon> Weapons { get; private set; }
        public List<Booster> Boosters { get; private set; }
        public List<MedicalKit> MedicalKits { get; private set; }
        public List<SteamKit> SteamKits { get; private set; }
        /// <summary>
        /// Messages and Skins have public setters, unlike the other members, so other code can put
        /// in a whole new list after Create; that replaces only this object's list, not the
        /// model's.
        /// </summary>
        public List<Message> Messages { get; set; }
        /// <summary>
        /// Settings members are not copied: each refers to the same object as the model's member.
        /// Each stays null when the model's member is null, because Create puts no default in its
        /// place.
        /// </summary>
        public CharacterInitialSettings CharacterInitialSettings { get; private set; }
        public CharacterLevelupSettings CharacterLevelupSettings { get; private set; }
        public DailyBonusSettings DailyBonusSettings { get; private set; }
        public MatchMakingSoloSettings MatchMakingSoloSettings { get; private set; }
        public BattleRulesSettings BattleRulesSettings { get; private set; }
        public ClientCameraSettings ClientCameraSettings { get; private set; }
        public FacebookSettings FacebookSettings { get; private set; }
        public List<Blueprint> Blueprints { get; private set; }
        public List<Material> Materials { get; private set; }
        public List<MaterialType> MaterialTypes { get; private set; }
        public List<Skin> Skins { get; set; }
        public RateUsSettings RateUsSettings { get; private set; }
        public List<SpecialOffer> SpecialOffers { get; private set; }
        public List<DailyDeal> DailyDeals { get; private set; }
        public List<HardCurrencyBundle> HardCurrencyBundles { get; private set; }
        public List<SoftCurrencyBundle> SoftCurrencyBundles { get; private set; }
        public GameGlobalSettings GameGlobalSettings { get; private set; }
        public QuestSettings QuestSettings { get; private set; }
        public TutorialSettings TutorialSettings { get; private set; }
        public List<InteractiveObject> InteractiveObjects { get; private set; }
        public BetSoloSettings BetSoloSettings { get; private set; }
        public BetSquadSettings BetSquadSettings { get; private set; }
        public CommonSquadSettings CommonSquadSettings { get; private set; }
        public SocialSettings SocialSettings { get; private set; }
        public List<BoosterSlot> BoosterSlots { get; private set; }
        public List<BoosterType> BoosterTypes { get; private set; }
        public List<BoosterQuality> BoosterQualities { get; private set; }
        public List<BoosterSlotType> BoosterSlotTypes { get; private set; }

        /// <summary>
        /// Create sets every member from the given model. Calling it again replaces each list and
        /// settings reference with those of the new model, and lists a caller got earlier keep
        /// their old contents. A null designSnapshot throws NullReferenceException on the first
        /// assignment, before any member is set.
        /// </summary>
        public void Create(Design.Model.DesignSnapshot designSnapshot)
        {
            Attributes = Copy(designSnapshot.Attributes);
            Ammos = Copy(designSnapshot.Ammos);
            Backpacks = Copy(designSnapshot.Backpacks);
            AccessoryObjects = Copy(designSnapshot.AccessoryObjects);
            GameItems = Copy(designSnapshot.GameItems);
            Levelups = Copy(designSnapshot.Levelups);
            Loots = Copy(designSnapshot.Loots);
            Modifiers = Copy(designSnapshot.Modifiers);
            Outfits = Copy(designSnapshot.Outfits);
            OutfitLevels = Copy(designSnapshot.OutfitLevels);
            Maps = Copy(designSnapshot.Maps);
            StandardQuests = Copy(designSnapshot.StandardQuests);
            StandardQuestLevels = Copy(designSnapshot.StandardQuestLevels);
            StandardQuestTargets = Copy(designSnapshot.StandardQuestTargets);
            UpgradeLevels = Copy(designSnapshot.UpgradeLevels);
            Upgrades = Copy(designSnapshot.Upgrades);
            Weapons = Copy(designSnapshot.Weapons);
            Boosters = Copy(designSnapshot.Boosters);
            MedicalKits = Copy(designSnapshot.MedicalKits);
            SteamKits = Copy(designSnapshot.SteamKits);
            Messages = Copy(designSnapshot.Messages);
            CharacterInitialSettings = designSnapshot.CharacterInitialSettings;
            CharacterLevelupSettings = designSnapshot.CharacterLevelupSettings;
            DailyBonusSettings = designSnapshot.DailyBonusSettings;
            MatchMakingSoloSettings = designSnapshot.MatchMakingSoloSettings;
            BattleRulesSettings = designSnapshot.BattleRulesSettings;
            ClientCameraSettings = designSnapshot.ClientCameraSettings;
            FacebookSettings = designSnapshot.FacebookSettings;
            Blueprints = Copy(designSnapshot.Blueprints);
            Materials = Copy(designSnapshot.Materials);
            MaterialTypes = Copy(designSnapshot.MaterialTypes);
            Skins = Copy(designSnapshot.Skins);
            RateUsSettings = designSnapshot.RateUsSettings;
            SpecialOffers = Copy(designSnapshot.SpecialOffers);
            DailyDeals = Copy(designSnapshot.DailyDeals);
            HardCurrencyBundles = Copy(designSnapshot.HardCurrencyBundles);
            SoftCurrencyBundles = Copy(designSnapshot.SoftCurrencyBundles);
            GameGlobalSettings = designSnapshot.GameGlobalSettings;
            QuestSettings = designSnapshot.QuestSettings;
            TutorialSettings = designSnapshot.TutorialSettings;
            InteractiveObjects = Copy(designSnapshot.InteractiveObjects);
            BetSoloSettings = designSnapshot.BetSoloSettings;
            BetSquadSettings = designSnapshot.BetSquadSettings;
            CommonSquadSettings = designSnapshot.CommonSquadSettings;
            SocialSettings = designSnapshot.SocilSettings;
            BoosterSlots = Copy(designSnapshot.BoosterSlots);
            BoosterTypes = Copy(designSnapshot.BoosterTypes);
            BoosterQualities = Copy(designSnapshot.BoosterQualities);
            BoosterSlotTypes = Copy(designSnapshot.BoosterSlotTypes);
        }

        /// <summary>
        /// Copy returns a list of the same length and order as items, with the same element
        /// references. A null items becomes a new empty list, so no list member is null once Create
        /// has run.
        /// </summary>
        private static List<T> Copy<T>(List<T> items)
        {
            // Example: a model list of three Weapon objects yields a new list of those same three
            // objects. Removing one here still leaves three in the model, while changing a field
            // of one shows in both. A null model list yields Count 0.
            return items == null ? new List<T>() : new List<T>(items);
        }
    }
}
