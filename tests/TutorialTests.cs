using System.Linq;
using GameServer;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Quests;
using NORLAVEX.Lobby.Screens.Rewards;
using NORLAVEX.Lobby.Screens.Shop;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Statistics;
using Xunit;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The lobby tutorial against the tutorial routes of the server stand-in.
    /// </summary>
    public class TutorialTests
    {
        /// <summary>
        /// Scenario ids as RoutesTutorial.Completed stores them; the first test expects them in
        /// this order.
        /// </summary>
        private const int FirstBattle = 1;
        private const int Quest = 8;

        [Fact]
        public void LobbyScenariosRunTheirStepsAreCompletedOnTheServerAndDoNotRunAgain()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.WaitFor<LobbyPresenter>();
                Assert.True(Game.RunUntil(PointerShown, 5), "the first battle's pointer is not shown");
                var account = session.Server.Accounts.All.Single();
                Assert.Empty(RoutesTutorial.Completed(account));

                // The first battle counts once its reward is waiting.
                RoutesLobby.AddReward(account, new PendingReward());
                session.Restart();
                session.WaitFor<BattleRewardPresenter>();
                Assert.True(Game.RunUntil(() => RoutesTutorial.Completed(account).Contains(FirstBattle), 5));

                Game.Click("BattleRewardPresenter/ClaimButton/Button");
                session.WaitFor<LobbyPresenter>();
                Assert.True(Game.RunUntil(PointerShown, 5), "the quests pointer is not shown");
                Game.Click("LobbyPresenter/BottomButtons/QuestsButton");
                session.WaitFor<QuestsPresenter>();
                Assert.True(Game.RunUntil(() => RoutesTutorial.Completed(account).Contains(Quest), 5));
                // Opening the quests screen ends the scenario, so the hand is hidden at once.
                Assert.False(PointerShown());

                session.Restart();
                session.WaitFor<LobbyPresenter>();
                // Two seconds give a scenario time to show its pointer again before its absence is
                // checked.
                Game.Wait(2);
                Assert.False(PointerShown());
                Assert.Equal(new[] {FirstBattle, Quest}, RoutesTutorial.Completed(account));
            }
        }

        [Fact]
        public void TheShopScenarioWaitsForFourBattlesAndLocksTheDealsUntilThen()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.WaitFor<LobbyPresenter>();
                var account = session.Server.Accounts.All.Single();
                // Marking both earlier scenarios done leaves the shop scenario as the only one
                // that could run, and three battles is one short of the four it needs.
                RoutesTutorial.Completed(account).AddRange(new[] {FirstBattle, Quest});
                RoutesSocial.StatsOf(account).TotalBattles = 3;
                session.Restart();
                session.WaitFor<LobbyPresenter>();
                Game.Wait(1);
                Assert.False(PointerShown());
                Game.Click("LobbyPresenter/BottomButtons/ShopButton");
                var shop = session.WaitFor<ShopPresenter>();
                Game.Wait(1);
                Assert.False(shop.DailyDealsToggle.interactable);
                Assert.False(shop.SpecialOffersToggle.interactable);
                // The shop step must not be recorded, even though the shop was opened with its
                // deals locked.
                Assert.NotEqual(TutorialStepStatics.OpenShop, session.Scene.Resolve<ITutorialEventHandler>().LastCompletedStepId);

                RoutesSocial.StatsOf(account).TotalBattles = 4;
                session.Restart();
                session.WaitFor<LobbyPresenter>();
                Assert.True(Game.RunUntil(PointerShown, 5), "the shop pointer is not shown");
                Game.Click("LobbyPresenter/BottomButtons/ShopButton");
                session.WaitFor<ShopPresenter>();
                Assert.True(Game.RunUntil(() => session.Scene.Resolve<ITutorialEventHandler>().LastCompletedStepId == TutorialStepStatics.OpenShop, 5));
            }
        }

        /// <summary>
        /// The tutorial's pointer shows its hand.
        /// </summary>
        private static bool PointerShown()
        {
            // Find gives null when no pointer exists, so the check is false then; a pointer
            // lacking a TutorialCursor child would throw instead.
            var pointer = GameSession.Find<TutorialClickPointer>();
            return pointer != null && pointer.transform.Find("TutorialCursor").gameObject.activeSelf;
        }
    }
}
