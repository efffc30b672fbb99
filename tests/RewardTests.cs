/*
 * Checks the lobby's reward screens against the server's account. The daily bonus is taken from
 * the lobby. A battle reward is placed on the account before a restart and leads on to the
 * level-up reward. After each claim the account is read straight from the server, and the HUD is
 * polled until its text matches.
 */
using GameServer;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Rewards;
using Xunit;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// Rewards from the lobby against the game server stand-in: the daily bonus, and the battle and level-up
    /// rewards waiting on the server. Each shows its reward screen, and once claimed the HUD and the server's
    /// account hold the same wallet and level.
    /// </summary>
    public class RewardTests
    {
        [Fact]
        public void TheDailyBonusIsTakenAndTheNextOneWaitsItsTime()
        {
            using (var session = new GameSession())
            {
                var account = LobbySession.Start(session);
                Assert.Contains("DailyBonusContainer/Container/TimerText: \"Take\"", Game.Screen());
                Game.Click("DailyBonusContainer/Container/Button");
                LobbySession.Open<DailyBonusRewardPresenter>(session);
                Assert.Contains("SoftRewardItem/Amount: \"100\"", Game.Screen());
                // The server has already credited the 100 before the claim button is pressed, so
                // the wallet stays at 1100 after the claim.
                Assert.Equal(1100, account.Wallet.Soft);

                Game.Click("DailyBonusRewardPresenter/ClaimButton");
                LobbySession.Open<LobbyPresenter>(session);
                LobbySession.WaitForScreen("_softCurrencyTotalValueText: \"1100\"");
                // Once the bonus is taken, its timer shows the wait for the next one, and the
                // dump's text starts at 3:59.
                LobbySession.WaitForScreen("TimerText: \"3:59:");
            }
        }

        [Fact]
        public void ABattleRewardReachingTheNextLevelIsFollowedByTheLevelupReward()
        {
            using (var session = new GameSession())
            {
                // The reward is queued on the account inside the setup, which LobbySession.Start
                // follows with a restart so the client finds the reward on entering the lobby.
                var account = LobbySession.Start(session, a =>
                {
                    var battle = new PendingReward();
                    battle.Reward.Xp = 150;
                    battle.Reward.Soft = 200;
                    battle.Reward.Materials.Add(new RewardEntry {Id = 1, Amount = 2});
                    RoutesLobby.AddReward(a, battle);
                });
                LobbySession.Open<BattleRewardPresenter>(session);
                var screen = Game.Screen();
                Assert.Contains("XpRewardItem/Amount: \"150\"", screen);
                Assert.Contains("SoftRewardItem/Amount: \"200\"", screen);
                Assert.Contains("MaterialRewardItem/Name: \"Cloth\"", screen);

                Game.Click("BattleRewardPresenter/ClaimButton/Button");
                // With the battle's 150 xp the account is at level 2 and the level-up screen
                // follows. Soft is already 1200, with the battle's 200 counted in.
                LobbySession.Open<LevelupRewardPresenter>(session);
                Assert.Contains("Level: \"2\"", Game.Screen());
                Assert.Equal(2, account.Level);
                Assert.Equal(1200, account.Wallet.Soft);

                Game.Click("LevelupRewardPresenter/ClaimButton");
                LobbySession.Open<LobbyPresenter>(session);
                LobbySession.WaitForScreen("LevelButton/Value: \"2\"");
                // The level-up claim adds another 100 soft, taking 1200 to 1300, and the HUD shows
                // it. The 7 of material 1 include the battle's 2.
                LobbySession.WaitForScreen("_softCurrencyTotalValueText: \"1300\"");
                Assert.Equal(1300, account.Wallet.Soft);
                Assert.Equal(4, account.UpgradePoints);
                Assert.Equal(7, account.Materials[1]);
            }
        }
    }
}
