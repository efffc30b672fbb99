using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Popups;
using NORLAVEX.Lobby.Popups.CombineMaterial;
using NORLAVEX.Lobby.Popups.CraftOutfit;
using NORLAVEX.Lobby.Popups.ShopRedirect;
using NORLAVEX.Lobby.Popups.Upgrade;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.BattleInfo;
using NORLAVEX.Lobby.Screens.Character;
using NORLAVEX.Lobby.Screens.Workshop;
using Xunit;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The workshop's jobs from the lobby screen against the game server stand-in: upgrades, crafting
    /// outfits, making materials, dressing the character; and the battle info screen.
    /// </summary>
    public class WorkshopTests
    {
        [Fact]
        public void UpgradesAreListedAndALevelIsResearchedWhileALockedGroupStaysLocked()
        {
            using (var session = new GameSession())
            {
                var account = OpenWorkshop(session);
                Click("_upgradesToggleButton");
                // Up to ten seconds are allowed for the first group to be listed; after that, the
                // rest of the screen is read once.
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("UpgradeGroupElement/_name: \"Agility\""), 10));
                var screen = Game.Screen();
                Assert.Contains("UpgradeGroupElement/_name: \"Vitality\"", screen);
                Assert.DoesNotContain("UpgradeGroupElement/_name: \"Plating\"", screen);
                Assert.Contains("LockedUpgradeGroupState/_levelText: \"3\"", screen);

                Click("UpgradeGroupElement/_button");
                session.WaitFor<UpgradePopup>();
                Assert.Contains("ApplyButton/UpgradeValue: \"1\"", Game.Screen());
                Click("UpgradePopup/ApplyButton");
                // Upgrade points trace 3 to 2 here: one level is spent and the server's Upgrades
                // entry for key 2 goes to 1, and the reset below brings the screen back to 3.
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("Container/UpgradePoints: \"2\""), 10));
                Assert.Equal(1, account.Upgrades[2]);
                Assert.Equal(2, account.UpgradePoints);

                // Agility's next level opens at player level 2: the server refuses it.
                Click("UpgradeGroupElement/_button");
                session.WaitFor<UpgradePopup>();
                Click("UpgradePopup/ApplyButton");
                // The server's refusal surfaces as the no-internet popup, and the account keeps
                // its one level and its two points.
                session.WaitFor<NoInternetPresenter>();
                Assert.Equal(1, account.Upgrades[2]);
                Assert.Equal(2, account.UpgradePoints);

                // Space resets the upgrades: the points come back on the screen.
                Game.Execute("key Space");
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("Container/UpgradePoints: \"3\""), 10));
                Assert.Empty(account.Upgrades);
            }
        }

        [Fact]
        public void OutfitsAreBoughtOrCraftedAtOnceOrInTimeAndACraftEndsByItselfOrWhenPaidFor()
        {
            using (var session = new GameSession())
            {
                var account = OpenWorkshop(session);
                // Before any craft, the first tree's Material2 shows 1 of 99; after the legs are
                // crafted it reads 0.
                ShowsMaterial("First/_materialsItems/Material2", "1 / 99");
                Select("Feet");
                Click("_firstButton");
                Click("BuyOutfitPopup/BuyButton");
                Complete(session, "Sneakers");

                Select("Legs");
                Click("_firstButton");
                Click("CraftPopup/InstantCraftButton");
                Complete(session, "Cargo pants");
                ShowsMaterial("First/_materialsItems/Material2", "0 / 99");

                Select("Head");
                Click("_firstButton");
                Click("CraftPopup/CraftButton");
                // After a timed craft starts, the finish popup appears and one outfit is in
                // progress; Complete then waits up to 15 seconds for the craft to end by itself.
                session.WaitFor<FinishPreviousCraftingPopup>();
                Assert.Single(session.Project.Resolve<ILobbyProfileModel>().OutfitsInProgress);
                Complete(session, "Ranger cap", 15);
                ShowsMaterial("First/_materialsItems/Material1", "3 / 99");

                Select("Torso");
                Click("_firstButton");
                Click("CraftPopup/CraftButton");
                session.WaitFor<FinishPreviousCraftingPopup>();
                // Here the finish popup's force button pays to end the craft at once instead of
                // waiting.
                Click("FinishPreviousCraftingPopup/ForceButton");
                Complete(session, "Ranger vest");

                // Ids are sorted because the order in which the server adds outfits is not what is
                // checked.
                Assert.Equal(new[] {1, 2, 3, 4}, account.Outfits.Select(o => o.Id).OrderBy(id => id));
                Assert.Empty(account.Materials);
                // The expected balances are written as a base less one amount per charge: 1000 -
                // 25 - 100 - 275 = 600 soft and 50 - 15 - 12 - 15 = 8 hard, and the client's
                // wallet model must match both.
                Assert.Equal(1000 - 25 - 100 - 275, account.Wallet.Soft);
                Assert.Equal(50 - 15 - 12 - 15, account.Wallet.Hard);
                var wallet = session.Project.Resolve<IWalletModel>();
                Assert.Equal(account.Wallet.Soft, wallet.Soft.Value);
                Assert.Equal(account.Wallet.Hard, wallet.Hard.Value);
                Assert.Empty(session.Project.Resolve<ILobbyProfileModel>().OutfitsInProgress);
            }
        }

        [Fact]
        public void AMissingMaterialIsCreatedAndLowerOnesAreCombinedIntoAHigherOne()
        {
            using (var session = new GameSession())
            {
                var account = OpenWorkshop(session);
                Click("_materialsToggleButton");
                // Material1 of the second tree starts at 0 of 50, and clicking it in that state
                // opens the create popup.
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("Second/_materialsItems/Material1/_amount: \"0 / 50\""), 10));

                Click("Trees/Second/_materialsItems/Material1");
                session.WaitFor<CreateMaterialPopup>();
                Click("CreateMaterialPopup/GeneralButton");
                // Creating the material raises its shown amount from 0 to 3.
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("Second/_materialsItems/Material1/_amount: \"3 / 50\""), 10));

                Click("Trees/First/_materialsItems/Material2");
                session.WaitFor<CombineMaterialPopup>();
                Assert.Contains("RequiredMaterials/RequiredMaterialListItem/_amount: \"5/3\"", Game.Screen());
                // The premium button combines the lower material into the higher one; afterwards
                // both first-tree materials show 2 of 99.
                Click("CombineMaterialPopup/PremiumButton");
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("First/_materialsItems/Material2/_amount: \"2 / 99\""), 10));
                Assert.Contains("First/_materialsItems/Material1/_amount: \"2 / 99\"", Game.Screen());

                Assert.Equal(new[] {2, 2, 3}, new[] {account.Materials[1], account.Materials[2], account.Materials[3]});
                Assert.Equal(800, account.Wallet.Soft);
                Assert.Equal(40, account.Wallet.Hard);
            }
        }

        [Fact]
        public void MissingMaterialsAreBoughtWithACraftAndTooLittleMoneyStopsACombineBeforeTheServer()
        {
            using (var session = new GameSession())
            {
                var account = OpenWorkshop(session);
                // Setting 115 soft, one of material 1 and none of material 2 on the server, then
                // restarting, makes the client load this state before the workshop is reopened.
                account.Wallet.Soft = 115;
                account.Materials[1] = 1;
                account.Materials.Remove(2);
                session.Restart();
                session.WaitFor<LobbyPresenter>();
                Game.Wait(1);
                Click("LobbyPresenter/BottomButtons/CraftButton");
                session.WaitFor<WorkshopPresenter>();

                Select("Head");
                Click("_firstButton");
                session.WaitFor<CraftPopup>();
                // The instant craft below costs 10 soft, taking 115 to 105, and uses up the single
                // material 1, whose key is then removed from the account.
                Assert.Contains("RequiredMaterials/RequiredMaterialListItem/_amount: \"1\"", Game.Screen());
                Click("CraftPopup/InstantCraftButton");
                Complete(session, "Ranger cap");
                Assert.Equal(105, account.Wallet.Soft);
                Assert.Equal(40, account.Wallet.Hard);
                Assert.False(account.Materials.ContainsKey(1));

                Click("_materialsToggleButton");
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("First/_materialsItems/Material2/_amount: \"0 / 99\""), 10));
                Click("Trees/First/_materialsItems/Material2");
                session.WaitFor<CombineMaterialPopup>();
                // With 105 soft, the general combine opens the shop redirect popup, and neither
                // the server's wallet and materials nor the client's wallet change.
                Click("CombineMaterialPopup/GeneralButton");
                session.WaitFor<ShopRedirectPopup>();
                Game.Wait(1);
                Assert.Equal(105, account.Wallet.Soft);
                Assert.False(account.Materials.ContainsKey(2));
                Assert.Equal(105, session.Project.Resolve<IWalletModel>().Soft.Value);
            }
        }

        [Fact]
        public void OutfitsAreDressedAndUndressedAndTheLobbyCharacterWearsThem()
        {
            using (var session = new GameSession())
            {
                StartLobby(session);
                var account = session.Server.Accounts.All.Single();
                // Outfits are added straight to the server account without a restart; the wait on
                // the level text below shows that the workshop lists them.
                account.Outfits.Add(new OwnedOutfit {Id = 1, Level = 1});
                account.Outfits.Add(new OwnedOutfit {Id = 4, Level = 1});
                account.Outfits.Add(new OwnedOutfit {Id = 2, Level = 1});
                Click("LobbyPresenter/BottomButtons/CraftButton");
                session.WaitFor<WorkshopPresenter>();
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("WorkshopListItem/_levelText: \"1\""), 10));

                Select("Head");
                Click("_secondButton");
                // Dressing the head outfit shows a stat of 105, and undressing it below brings the
                // stat back to 100.
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("OutfitStatItem/_value: \"105\""), 10));
                Select("Feet");
                Click("_secondButton");
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("OutfitStatItem/_value: \"3%\""), 10));
                Select("Torso");
                Click("_secondButton");
                // The pattern allows an optional " #" and digits after the Plating name, then a
                // newline and two spaces before the stat line.
                Assert.True(Game.RunUntil(() => Regex.IsMatch(Game.Screen(), "\"Plating\"( #\\d+)?\n  Characteristics/Stats/OutfitStatItem/_value: \"5%\""), 10));
                Assert.True(account.Outfits.All(o => o.Dressed));
                var slots = session.Scene.Resolve<LobbyCharacterPresenter>().CharacterConstructorController.Constructor.OutfitSlots;
                // The lobby character's slots carry the asset of each dressed outfit, so the lobby
                // view follows the server state.
                Assert.Equal("of_H01", slots["Head"].WearedOutfit.assetName);
                Assert.Equal("of_F01", slots["Feet"].WearedOutfit.assetName);

                Select("Head");
                Click("_secondButton");
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("OutfitStatItem/_value: \"100\""), 10));
                // Undressing the head clears only that slot: outfit 1 is undressed on the server,
                // and the feet slot keeps its outfit.
                Assert.False(account.Outfits.Single(o => o.Id == 1).Dressed);
                Assert.Null(slots["Head"].WearedOutfit);
                Assert.NotNull(slots["Feet"].WearedOutfit);
            }
        }

        [Fact]
        public void BattleInfoListsTheWeaponsKitsAndAccessoriesWithTheirAttributes()
        {
            using (var session = new GameSession())
            {
                StartLobby(session);
                Click("LobbyPresenter/TopButtons/BattleInfoButton");
                session.WaitFor<BattleInfoPresenter>();
                Game.Wait(0.5);
                var screen = Game.Screen();
                foreach (var name in new[] {"Axe", "Colt", "Uzi", "AK", "Sniper rifle", "Big medkit", "Speed steam", "Grenade", "Light grenade"})
                {
                    Assert.Contains("_name: \"" + name + "\"", screen);
                }

                Click("Weapons/WeaponListItem");
                // This expected text has no closing quote, so more attribute lines may follow; the
                // kit check below includes the quote and so matches its whole text.
                Assert.Contains("Info/Attributes: \"DamagePerShot: 80\nRange: 30\nMagazineSize: 5", Game.Screen());
                Click("Kits/KitListItem");
                Assert.Contains("Info/Attributes: \"ActivationTime: 1\nDurationTime: 8\nMoveSpeed: +25%\"", Game.Screen());
                Click("Accessories/AccessoryListItem");
                Assert.Contains("AccessoryPresenter/Name: \"Light grenade\"", Game.Screen());
            }
        }

        private static void StartLobby(GameSession session)
        {
            session.Start();
            session.WaitFor<LobbyPresenter>();
            Game.Wait(1);
        }

        /// <summary>
        /// Single throws unless the server holds exactly one account.
        /// </summary>
        private static Account OpenWorkshop(GameSession session)
        {
            StartLobby(session);
            Click("LobbyPresenter/BottomButtons/CraftButton");
            session.WaitFor<WorkshopPresenter>();
            Assert.True(Game.RunUntil(() => Game.Screen().Contains("WorkshopListItem/_levelText"), 10));
            return session.Server.Accounts.All.Single();
        }

        /// <summary>
        /// Shows the outfits of one filter tab and selects the last of them.
        /// </summary>
        private static void Select(string filter)
        {
            Click("Outfits/FilterTabGroup/_buttons/" + filter);
            Click("Outfits/WorkshopList/WorkshopListItem");
        }

        /// <summary>
        /// Shows the materials tab, waits for a material's amount there and goes back to the outfits.
        /// </summary>
        private static void ShowsMaterial(string item, string amount)
        {
            Click("_materialsToggleButton");
            Assert.True(Game.RunUntil(() => Game.Screen().Contains(item + "/_amount: \"" + amount + "\""), 5), item + " is not " + amount);
            Click("_outfitsToggleButton");
        }

        private static void Click(string name)
        {
            // The click's reply must start with "clicked", so any other reply fails the test at
            // once; then 0.2 seconds pass for the screen to react.
            Assert.StartsWith("clicked", Game.Click(name));
            Game.Wait(0.2);
        }

        /// <summary>
        /// Waits for the crafted outfit's popup and closes it.
        /// </summary>
        private static void Complete(GameSession session, string outfit, double seconds = 10)
        {
            // Raising seconds gives a timed craft long enough to end; the popup must name the
            // outfit within two seconds and must be gone before the next step, so a later Complete
            // cannot find this one.
            session.WaitFor<CraftOutfitCompletePopup>(seconds);
            Assert.True(Game.RunUntil(() => Game.Screen().Contains("TexNameItem: \"" + outfit + "\""), 2), outfit + " is not shown");
            Click("CraftOutfitCompletePopup/_closeButton");
            Assert.True(Game.RunUntil(() => GameSession.Find<CraftOutfitCompletePopup>() == null, 5));
        }
    }
}
