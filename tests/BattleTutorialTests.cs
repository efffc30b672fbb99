using System.Linq;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Popups;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Room.RoomPresenter;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Rewards;
using NORLAVEX.Tutorial.Battle;
using NORLAVEX.Tutorial.Battle.Popups;
using Xunit;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The battle tutorial, a new player's first battle, and the offline test battles, all played
    /// against the server simulation inside the client.
    /// </summary>
    public class BattleTutorialTests
    {
        [Fact]
        public void TheFirstBattleIsTheTutorialAndSkippingItCompletesItWithItsRewardInTheLobby()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                var account = session.Server.Accounts.All.Single();
                Game.Click("BottomButtons/BattleButton");
                session.WaitFor<StartTutorialPopup>(15);
                Assert.Empty(session.Server.Battles.Rooms);

                Game.Click("SkipButton");
                session.WaitFor<BattleFinishPopup>();
                Assert.True(account.TutorialCompleted);
                Game.Wait(1);
                Game.Click("BattleFinishPopup/ContinueButton");
                session.WaitFor<TutorialRulesPopup>();
                Game.Wait(1);
                Game.Click("TutorialRulesPopup/_closeButton");
                session.WaitFor<BattleRewardPresenter>(15);

                // The next battle is an online one.
                Game.Click("BattleRewardPresenter/ClaimButton/Button");
                LobbyPlayer.OpenLobby(session);
                Game.Click("BottomButtons/BattleButton");
                Assert.True(Game.RunUntil(() => session.Server.Battles.Rooms.Any(), 5), "no room was entered");
            }
        }

        [Fact]
        public void TheLegacyLessonsRunOnTheirInput()
        {
            TutorialManager.IsBasicTutorial = false;
            try
            {
                using (var session = new GameSession())
                {
                    StartTutorial(session);
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Tutorial_Greeting_Key\""), 3));
                    Game.Execute("tap 0 0");
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Tutorial_Move_Key\""), 3));
                    Game.Execute("drag Joystick 0 100 0.5");
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Tutorial_AxeAttack_Key\""), 3));

                    Game.Click("FireButton");
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Tutorial_PistolSelect_Key\""), 3));
                    Game.Click("SecondWeaponSlot");
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Tutorial_PistolReload_Key\""), 3));
                    Game.Click("FireButton");
                    Game.Wait(0.5);
                    Game.Click("Reload");
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Tutorial_PistolAttack_Key\""), 3));
                    Game.Click("FireButton");
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Tutorial_Kill_Key\""), 3));
                }
            }
            finally
            {
                TutorialManager.IsBasicTutorial = true;
            }
        }

        /// <summary>
        /// A new player's battle button, and the tutorial's opening popup closed.
        /// </summary>
        private static void StartTutorial(GameSession session)
        {
            session.Start();
            LobbyPlayer.OpenLobby(session);
            Game.Click("BottomButtons/BattleButton");
            session.WaitFor<StartTutorialPopup>(15);
            Game.Wait(0.5);
            Game.Click("StartTutorialPopup/_closeButton");
        }

        [Fact]
        public void TheOfflineTestBattlesRunAgainstTheServerSimulation()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                Game.Execute("load TestOffline");
                Assert.True(Game.RunUntil(() => GameSession.Find<RoomPresenter>() == null && session.Scene.Resolve<DestroyableIdMapper>().ItemById.Count == 3, 10),
                    "the player, the bot and the gas barrel did not come");
                Assert.Equal(2, session.Scene.Resolve<UnitIdMapper>().ItemById.Count);

                Game.Execute("load AnimationOffline");
                Assert.True(Game.RunUntil(() => GameSession.Find<RoomPresenter>() == null && session.Scene.Resolve<UnitIdMapper>().ItemById.Count == 3, 10),
                    "the player and the two bots did not come");
                Assert.Equal(session.Server.Snapshot.Weapons.Count,
                    UnityEngine.Object.FindObjectsOfType<NORLAVEX.Battle.SceneObjects.SceneObjectContainer>().Length);
            }
        }
    }
}
