using System.Linq;
using GameServer;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Rewards;
using Xunit;
using Analytics = DevToDev.Analytics;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// Statistics: the game's events reach the tracker service of the server stand-in and the analytics SDKs.
    /// </summary>
    public class StatisticsTests
    {
        [Fact]
        public void TutorialStepLevelUpAndDailyRewardReachTheTrackerAndTheAdapters()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.WaitFor<LobbyPresenter>();
                var account = session.Server.Accounts.All.Single();
                RoutesLobby.AddReward(account, new PendingReward {Reward = new GrantedReward {Xp = 100}});
                // The restart is what lets the client see the reward added on the server; the next
                // wait expects its screen.
                session.Restart();
                session.WaitFor<BattleRewardPresenter>();
                Game.Click("BattleRewardPresenter/ClaimButton/Button");
                session.WaitFor<LevelupRewardPresenter>();
                Game.Click("LevelupRewardPresenter/ClaimButton");
                session.WaitFor<LobbyPresenter>();
                Game.Click("LobbyPresenter/DailyBonusContainer/Container/Button");
                Assert.True(Game.RunUntil(() => RoutesCache.GetInt(account, "DailyPacksClaimedCount") == 1, 5));
                Assert.True(Game.RunUntil(() => RoutesTracker.ReportsOf(account.Id).Any(), 5));
                Assert.StartsWith("AttackingIn5PvPsOnRegDay", RoutesTracker.ReportsOf(account.Id).Single());

                var sessionId = "SessionId=" + session.Project.Resolve<IToken>().AccessToken.Value;
                // Only events carrying this session's id count, and each is cut before " OrderId",
                // so a matching event without that text would make Substring throw.
                var events = Analytics.Events.Where(e => e.Contains(sessionId)).Select(e => e.Substring(0, e.IndexOf(" OrderId")));
                Assert.Equal(new[] {"TutorialStep StepId=460", "Levelup Level=2", "DailyRewardTaken LastReward=False TotalTakenCount=1"}, events);

                // The count of daily rewards taken is read back from the server.
                session.Restart();
                session.WaitFor<LobbyPresenter>();
                Assert.True(Game.RunUntil(() => session.Project.Resolve<ICharacterStatisticsModel>().DailyPacksClaimedCount == 1, 5));
            }
        }
    }
}
