/*
 * Drives the lobby's quests screen from start to end. Progress is added straight into the server's
 * quest counters, and the client is restarted so the screen is built again from those counters.
 * The claim buttons are then pressed until none remain. ClaimAll and Claims read only the screen
 * dump, so they work on whichever tab is open. Each wallet check compares against a balance saved
 * just before its claim round, so it doesn't depend on the account's starting amounts.
 */
using System.Linq;
using Design.Model.Enums;
using GameServer;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Quests;
using Xunit;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The quests screen from the lobby: daily and weekly quests with their progress, and their rewards
    /// claimed into the wallet once battles complete them.
    /// </summary>
    public class QuestTests
    {
        [Fact]
        public void CompletedQuestsAndTheDailyMasterAreClaimedIntoTheWallet()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                var account = session.Server.Accounts.All.Single();
                Game.Click("QuestsButton");
                session.WaitFor<QuestsPresenter>();
                // The quest texts arrive after the presenter exists, so the test waits for the
                // daily master's line before reading others. A fresh account shows no ClaimButton
                // because no quest is complete yet.
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("Complete 3 daily quests"), 5));
                Assert.Contains("\"Kill 3 enemies\"", Game.Screen());
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("RefreshText: \"New quests in "), 2));
                Assert.Null(Game.Find("ClaimButton"));

                // The server's counters are changed under its Sync lock, so the change can't
                // interleave with a request the server is handling at the same moment.
                lock (session.Server.Sync)
                {
                    RoutesQuests.Count(session.Server, account, StandardQuestTargetType.KillEnemy, 2);
                    RoutesQuests.Count(session.Server, account, StandardQuestTargetType.UseMedkit, 2);
                }

                // The restart makes the client load the changed counters, after which the screen
                // shows 2/3 and 1/3.
                OpenQuestsAgain(session);
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"2/3\""), 5));
                Assert.Contains("\"1/3\"", Game.Screen());
                var soft = account.Wallet.Soft;
                // One quest is complete after the first round, and its claim adds 100 soft to the
                // balance saved just before.
                Assert.Equal(1, ClaimAll());
                Assert.True(Game.RunUntil(() => account.Wallet.Soft == soft + 100, 5));

                lock (session.Server.Sync)
                {
                    RoutesQuests.Count(session.Server, account, StandardQuestTargetType.KillEnemy, 1);
                    RoutesQuests.Count(session.Server, account, StandardQuestTargetType.GetPlaceInBattle, 1);
                    RoutesQuests.Count(session.Server, account, StandardQuestTargetType.Damage, 500);
                }

                OpenQuestsAgain(session);
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Weekly quests\""), 5));
                Assert.Contains("\"0/5\"", Game.Screen());
                var hard = account.Wallet.Hard;
                // The weekly tab is shown this time, and its single complete quest pays 10 hard.
                Assert.Equal(1, ClaimAll());
                Assert.True(Game.RunUntil(() => account.Wallet.Hard == hard + 10, 5));

                Game.Click("DailyQuests");
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Daily quests\""), 2));
                // Three daily claims follow, and soft ends 400 above the balance saved before the
                // first round: 100 from that round plus 300 from these.
                Assert.Equal(3, ClaimAll());
                Assert.True(Game.RunUntil(() => account.Wallet.Soft == soft + 400, 5));
                // The HUD must also catch up to the server's new soft total, not only the server
                // itself.
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"" + account.Wallet.Soft + "\""), 3));

                // The claimed daily master counts towards the weekly one at once.
                Game.Click("WeeklyQuests");
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"1/5\""), 5));
            }
        }

        /// <summary>
        /// Restarts the client and reopens the quests screen, so the quests are read again from the
        /// server.
        /// </summary>
        private static void OpenQuestsAgain(GameSession session)
        {
            session.Restart();
            LobbyPlayer.OpenLobby(session);
            Game.Click("QuestsButton");
            session.WaitFor<QuestsPresenter>();
        }

        /// <summary>
        /// Claims the rewards shown one by one, each once the last claim has come back; tells how many.
        /// </summary>
        private static int ClaimAll()
        {
            var claimed = 0;
            // Claims() is read again before each click, and each click must lower the count within
            // five seconds or the assert fails, so a button on its way out is never clicked twice.
            // For example, three buttons shown give three clicks and a result of 3.
            for (var shown = Claims(); shown > 0; shown = Claims())
            {
                Game.Click("ClaimButton");
                Assert.True(Game.RunUntil(() => Claims() < shown, 5));
                claimed++;
            }

            return claimed;
        }

        private static int Claims()
        {
            // Counts the screen dump's lines that name ClaimButton. A result of zero ends
            // ClaimAll's loop.
            return Game.Screen().Split('\n').Count(line => line.Contains("ClaimButton"));
        }
    }
}
