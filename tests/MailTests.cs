/*
 * Drives the lobby's mailbox and promo code popup and checks each result twice: on screen through
 * Game.Screen, and on the server, either in the account object or through the REST API as the same
 * player. Row finds a mail row by its header key, while Use and StatusText type a code and read
 * back the answer the popup shows.
 */
using System.Linq;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Mailbox;
using NORLAVEX.Lobby.Popups.PromoCode;
using Xunit;
using Object = UnityEngine.Object;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The mailbox screen and the promo code popup: mails read one by one and all at once,
    /// attachments taken into the wallet, and promo codes that mail their reward or tell why not.
    /// </summary>
    public class MailTests
    {
        [Fact]
        public void MailsAreReadOneAndAllAndAnAttachmentIsTakenIntoTheWallet()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                var account = session.Server.Accounts.All.Single();
                // The server runs on its own thread, so the level is changed under its Sync lock;
                // the mailbox then lists a level-five mail besides the welcome one.
                lock (session.Server.Sync)
                {
                    account.Level = 5;
                }

                var me = LobbyPlayer.Me(session);
                Game.Click("MailboxButton");
                session.WaitFor<MailboxPresenter>();
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Level five\"") && Game.Screen().Contains("\"Welcome!\""), 5));
                // Me signs in as the game's own player, so the REST count is the one this mailbox
                // shows: two unread.
                Assert.Equal(2, (int) me.Get("mailbox/status")["newMailsCount"]);

                Game.Click(Row("Message.level_five.Header"));
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"You reached level five. Here is a gift.\""), 3));
                // Opening one mail marks it read on the server, taking the unread count from 2 to
                // 1.
                Assert.True(Game.RunUntil(() => (int) me.Get("mailbox/status")["newMailsCount"] == 1, 3));
                Game.Click("ReadAllButton");
                Assert.True(Game.RunUntil(() => (int) me.Get("mailbox/status")["newMailsCount"] == 0, 3));
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("ReadAllButton [button, disabled]"), 3));

                // The balance is taken before Take so the 10-unit attachment can be checked as a
                // difference.
                var hard = account.Wallet.Hard;
                Assert.Contains("HardRewardItem/Amount: \"10\"", Game.Screen());
                Game.Click("TakeButton");
                Assert.True(Game.RunUntil(() => account.Wallet.Hard == hard + 10, 3));
                Assert.True(Game.RunUntil(() => Game.Find("TakeButton") == null, 3));
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"" + account.Wallet.Hard + "\""), 3));
            }
        }

        [Fact]
        public void AGoodPromoCodeMailsItsRewardAndAWrongOneTellsWhy()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                var account = session.Server.Accounts.All.Single();
                Game.Click("ChangeNameButton");
                Game.Wait(0.5);
                Game.Click("PromoCodeButton");
                session.WaitFor<PromoCodePresenter>();
                // Use returns the popup's status text, so each code's server answer is compared as
                // the player sees it.
                Assert.Equal("There is no such promo code", Use("NOPE"));
                Assert.Equal("The promo code has expired", Use("BETA"));
                Assert.Equal("The promo code is accepted", Use("launch"));
                Game.Click("UseButton");
                Assert.True(Game.RunUntil(() => GameSession.Find<PromoCodePresenter>() == null && Game.Find("PromoCodeButton") != null, 3));
                Game.Wait(0.5);
                Game.Click("PromoCodeButton");
                session.WaitFor<PromoCodePresenter>();
                // The code was accepted in lower case, so the upper-case entry counts as the same
                // code already used.
                Assert.Equal("You have already used this promo code", Use("LAUNCH"));
                Game.Click("PromoCodePresenter/_closeButton");
                Game.Click("ChangeNamePresenter/_closeButton");
                Game.Wait(0.5);
                Game.Click("MailboxButton");
                session.WaitFor<MailboxPresenter>();
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Promo reward\""), 5));
                Game.Click(Row("Lobby.Mailbox.PromoReward.Header"));
                var hard = account.Wallet.Hard;
                Assert.True(Game.RunUntil(() => Game.Find("TakeButton") != null, 3));
                Game.Click("TakeButton");
                Assert.True(Game.RunUntil(() => account.Wallet.Hard == hard + 10, 3));
            }
        }

        /// <summary>
        /// Only active rows count, and First throws if no such row is shown, which fails the test.
        /// </summary>
        private static UnityEngine.GameObject Row(string headerKey)
        {
            return Object.FindObjectsOfType<MailboxListItem>().First(row => row.gameObject.activeInHierarchy && row.Data.HeaderLocalizationKey == headerKey)
                .gameObject;
        }

        /// <summary>
        /// Types the code, taps Use and gives the text the popup shows once the server answered.
        /// </summary>
        private static string Use(string code)
        {
            var before = StatusText();
            Game.Execute("type PromoInputField " + code);
            Game.Click("UseButton");
            // The wait's result is ignored: if the server answers with the text already shown, the
            // wait runs its full 3 seconds and the unchanged text is returned.
            Game.RunUntil(() => StatusText() != before, 3);
            return StatusText();
        }

        private static string StatusText()
        {
            var line = Game.Screen().Split('\n').FirstOrDefault(l => l.Contains("ValidationStatusText"));
            // Cuts from the first quote and strips the quotes, so a line such as
            // ValidationStatusText: "The promo code has expired" gives The promo code has expired;
            // no such line gives null.
            return line == null ? null : line.Substring(line.IndexOf('"')).Trim().Trim('"');
        }
    }
}
