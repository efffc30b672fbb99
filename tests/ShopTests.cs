/*
 * Buys from the shop, the store's special offer, the daily deals and the workshop's boosters, then
 * checks the server's account and the HUD text. Each test uses LobbySession, which may change the
 * account before a restart. It also supplies the waits: Open for a window of a given type, Show
 * for a named object, and WaitForScreen for text in the dump. A purchase without enough currency
 * must open a redirect popup and leave the account as it was. A store purchase must fail until its
 * product is approved.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Popups.Boosters;
using NORLAVEX.Lobby.Popups.ShopRedirect;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Shop;
using UnityEngine.UI;
using Xunit;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The shop and the workshop's boosters, from the lobby against the game server stand-in: the wallet the HUD
    /// shows and the one the server keeps change by the prices paid.
    /// </summary>
    public class ShopTests
    {
        [Fact]
        public void SoftCurrencyIsBoughtWithHardUntilTheHardRunsOut()
        {
            using (var session = new GameSession())
            {
                // The soft bundle costs 45 hard, so the 50 hard that a fresh account holds (as the
                // store test's first balance also shows) drops to 5.
                var account = LobbySession.Start(session);
                Game.Click("ShopButton");
                // The hard currency bundles show first, so the soft tab must be chosen before its
                // bundle exists on screen.
                LobbySession.Show("HardCurrencyBundleItem/_buyButton");
                Game.Click("TabsToggleGroup/SoftCurrency");
                LobbySession.Show("SoftCurrencyBundleItem/_buyButton");
                Game.Click("SoftCurrencyBundleItem/_buyButton");
                LobbySession.Open<PurchaseSuccessfulPopup>(session);
                Assert.Equal(3750, account.Wallet.Soft);
                Assert.Equal(5, account.Wallet.Hard);
                LobbySession.WaitForScreen("_softCurrencyTotalValueText: \"3750\"");

                Game.Click("PurchaseSuccessfulPopup/ContinueButton");
                Game.Click("SoftCurrencyBundleItem/_buyButton");
                LobbySession.Open<ShopRedirectPopup>(session);
                // The second buy would cost 45 hard with only 5 held, so the popup shows the held
                // amount in red over the price and the server keeps 5.
                Assert.Contains("Amount: \"<color=#D04C4D>5</color>/45\"", Game.Screen());
                Assert.Equal(5, account.Wallet.Hard);
                Game.Click("ShopRedirectPopup/GoToButton");
                // Going to the shop from the redirect lands on the hard currency bundles, which
                // are priced in real money.
                LobbySession.WaitForScreen("HardCurrencyBundleItem/_price: \"USD 4.99\"");
            }
        }

        [Fact]
        public void StorePurchasesGoUnpaidUnlessTheStoreApprovesThem()
        {
            using (var session = new GameSession())
            {
                // The level is raised in setup and takes effect after the restart that Start
                // performs, and the special offer popup then opens in the lobby.
                var account = LobbySession.Start(session, a => a.Level = 2);
                LobbySession.Open<SpecialOfferPopup>(session);
                Assert.Contains("BuyButton/Price: \"USD 2.99\"", Game.Screen());
                // The store has not approved the offer's product yet, so the purchase fails and
                // hard stays at 50.
                Game.Click("SpecialOfferPopup/BuyButton");
                LobbySession.Open<PurchaseFailedPopup>(session);
                Assert.Equal(50, account.Wallet.Hard);

                // Approve registers a receipt for the product, so the next purchase of it goes
                // through: hard rises by 100 to 150 and material 3 reaches 2.
                UnityEngine.Purchasing.StandIn.Store.Approve("com.example.game.offer1", "receipt-offer");
                Game.Click("PurchaseFailedPopup/OkButton");
                // Closing the failed popup returns to the offer, and its buy button is waited for
                // before the retry.
                LobbySession.Show("SpecialOfferPopup/BuyButton");
                Game.Click("SpecialOfferPopup/BuyButton");
                LobbySession.Open<PurchaseSuccessfulPopup>(session);
                Assert.Equal(150, account.Wallet.Hard);
                Assert.Equal(2, account.Materials[3]);
                LobbySession.WaitForScreen("HardCurrencyButton/Value: \"150\"");

                Game.Click("PurchaseSuccessfulPopup/ContinueButton");
                Game.Click("ShopButton");
                LobbySession.Open<HardCurrencyContainer>(session);
                Game.Click("HardCurrencyBundleItem/_buyButton");
                LobbySession.Open<PurchaseFailedPopup>(session);
                Assert.Equal(150, account.Wallet.Hard);

                // The gem bundle likewise fails until approved. Once approved it adds 300 hard,
                // taking 150 to 450.
                UnityEngine.Purchasing.StandIn.Store.Approve("com.example.game.gems300", "receipt-gems");
                Game.Click("PurchaseFailedPopup/OkButton");
                Game.Click("HardCurrencyBundleItem/_buyButton");
                LobbySession.Open<PurchaseSuccessfulPopup>(session);
                Assert.Equal(450, account.Wallet.Hard);
                LobbySession.WaitForScreen("HardCurrencyButton/Value: \"450\"");
            }
        }

        [Fact]
        public void DailyDealsSellTheirUnitsUntilTheMoneyRunsOut()
        {
            using (var session = new GameSession())
            {
                // The setup records four battles and leaves a small purse, so one unit of either
                // deal is affordable and a second is not.
                var account = LobbySession.Start(session, a =>
                {
                    RoutesSocial.StatsOf(a).TotalBattles = 4;
                    a.Wallet.Soft = 20;
                    a.Wallet.Hard = 3;
                });
                Game.Click("ShopButton");
                LobbySession.Show("DailyDealMaterialItem/_name");
                var screen = Game.Screen();
                Assert.Contains("_name: \"Cloth\"", screen);
                Assert.Contains("_name: \"Leather\"", screen);
                Assert.Contains("_remainingCountText: \"", screen);
                Assert.Contains("UpdateCountdown: \"New deals in ", screen);

                // The buy button taken is the last item's: cloth for 15 soft or leather for 2 hard.
                var cloth = Game.Find("DailyDealMaterialItem/_name").GetComponent<Text>().text == "Cloth";
                var material = cloth ? 1 : 2;
                var held = account.Materials[material];
                Game.Click("DailyDealMaterialItem/_buyButton/_button");
                LobbySession.Open<PurchaseSuccessfulPopup>(session);
                Assert.Equal(held + 1, account.Materials[material]);
                // Cloth costs 15 soft, so 20 soft becomes 5 and hard stays at 3. Leather costs 2
                // hard, so 3 hard becomes 1 and soft stays at 20.
                Assert.Equal(cloth ? 5 : 20, account.Wallet.Soft);
                Assert.Equal(cloth ? 3 : 1, account.Wallet.Hard);

                Game.Click("PurchaseSuccessfulPopup/ContinueButton");
                // The second buy lacks the money either way, 5 soft against 15 or 1 hard against
                // 2. The redirect popup opens and the count stays one above where it started.
                Game.Click("DailyDealMaterialItem/_buyButton/_button");
                LobbySession.Open<ShopRedirectPopup>(session);
                Assert.Equal(held + 1, account.Materials[material]);
            }
        }

        [Fact]
        public void BoostersAreBoughtEquippedAndTakenOff()
        {
            using (var session = new GameSession())
            {
                // Soft ends at 500 after paying for the 500-soft booster chosen below.
                var account = LobbySession.Start(session);
                Game.Click("CraftButton");
                LobbySession.Show("_boostersToggleButton");
                Game.Click("_boostersToggleButton");
                LobbySession.Show("BoosterList/BoosterListItem");

                // The last item of the list: iron skin of the second quality, 500 soft.
                Game.Click("BoosterList/BoosterListItem");
                Game.Click("_buttonMappings/Buy");
                LobbySession.Open<BuyBoosterPopup>(session);
                Assert.Contains("Name: \"Iron skin\"", Game.Screen());
                Game.Click("BuyBoosterPopup/SoftBuyButton");
                LobbySession.WaitForScreen("BoosterListItem/_countText: \"1\"");
                Assert.Equal(500, account.Wallet.Soft);

                Game.Click("BoosterList/BoosterListItem");
                Game.Click("_buttonMappings/Use");
                // Use equips the booster on the server. Its slots are polled until they hold
                // booster id 2, and the short wait lets the list redraw before the filter tabs are
                // clicked.
                Assert.True(Game.RunUntil(() => LobbyPlayer.Me(session).Get("booster/slots").ToString().Contains("\"boosterId\": 2"), 5));
                Game.Wait(0.3);
                // Switching through other tabs and back to the equipped one makes the list rebuild
                // under that filter. Only one item then shows, the booster just equipped.
                foreach (var tab in new[] {"Head", "Equiped", "All", "Equiped"})
                {
                    Game.Click("Boosters/FilterTabGroup/_buttons/" + tab);
                }

                Assert.Single(Regex.Matches(Game.Screen(), "BoosterListItem/_countText"));

                Game.Click("BoosterList/BoosterListItem");
                Game.Click("_buttonMappings/TakeOff");
                // Taking the booster off leaves no booster id in any slot on the server.
                // Afterwards the item offers Use again and no TakeOff.
                Assert.True(Game.RunUntil(() => !LobbyPlayer.Me(session).Get("booster/slots").ToString().Contains("boosterId"), 5));
                Game.Wait(0.3);
                Game.Click("BoosterList/BoosterListItem");
                Assert.NotNull(Game.Find("_buttonMappings/Use"));
                Assert.Null(Game.Find("_buttonMappings/TakeOff"));
            }
        }
    }

    /// <summary>
    /// Starts the game into the lobby; a setup of the account (as battles, purchases and the like leave it) is
    /// read by a restart, as the next start of the app would.
    /// </summary>
    internal static class LobbySession
    {
        /// <summary>
        /// Returns the server's single account. A setup runs on that account after the first lobby
        /// has opened, and the restart then makes the client load the changed account. Without a
        /// setup no restart happens. LobbyPlayer.OpenLobby runs in both cases.
        /// </summary>
        public static Account Start(GameSession session, Action<Account> setup = null)
        {
            session.Start();
            session.WaitFor<LobbyPresenter>();
            var account = session.Server.Accounts.All.Single();
            if (setup != null)
            {
                setup(account);
                session.Restart();
            }

            LobbyPlayer.OpenLobby(session);
            return account;
        }

        /// <summary>
        /// Waits for the window to open, and a moment more for its buttons to answer.
        /// </summary>
        public static T Open<T>(GameSession session) where T : UnityEngine.Component
        {
            var window = session.WaitFor<T>();
            Game.Wait(0.2);
            return window;
        }

        public static void Show(string name)
        {
            // On failure the full screen dump goes into the message, so the missing object can be
            // looked for. Once the object is found, the same 0.2-second pause as in Open follows.
            Assert.True(Game.RunUntil(() => Game.Find(name) != null, 5), name + " is not shown:\n" + Game.Screen());
            Game.Wait(0.2);
        }

        public static void WaitForScreen(string text)
        {
            // Polls the dump for up to five seconds and reports the whole dump on failure.
            Assert.True(Game.RunUntil(() => Game.Screen().Contains(text), 5), "The screen does not show " + text + ":\n" + Game.Screen());
        }
    }
}
