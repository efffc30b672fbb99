/*
 * Plays the client through its battle tutorial and offline test battles by tapping named screen
 * objects, dragging the joystick and running console commands through Game. It then checks the
 * results on two sides: the server running in the same process, reached through session.Server,
 * and the scene's DI container. Every wait is a Game.RunUntil poll with a time limit, so a step
 * that never happens fails its assert instead of hanging. StartTutorial brings a new player into
 * the lessons, WalkTo moves the player to a ground point, and Tap closes the message a lesson
 * shows when its step is reached.
 */
using System;
using System.Globalization;
using System.Linq;
using NORLAVEX.Battle;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Popups;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Room.RoomPresenter;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Rewards;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.Popups;
using NORLAVEX.Tutorial.Statistics;
using UnityEngine;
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
                // No room exists on the server while the tutorial popup is up, so the tutorial is
                // not played in an online room; the check at the end of the test expects one once
                // the tutorial is done.
                Assert.Empty(session.Server.Battles.Rooms);

                Game.Click("SkipButton");
                session.WaitFor<BattleFinishPopup>();
                // Skipping must mark the account done on the server within three seconds, checked
                // before Continue is tapped.
                Assert.True(Game.RunUntil(() => account.TutorialCompleted, 3), "the server did not count the tutorial done");
                Game.Wait(1);
                Game.Click("BattleFinishPopup/ContinueButton");
                session.WaitFor<TutorialRulesPopup>();
                Game.Wait(1);
                Game.Click("TutorialRulesPopup/_closeButton");
                session.WaitFor<BattleRewardPresenter>(15);
                // The event is matched by this session's access token, so events of other sessions
                // in the same log do not count, and Single also fails on a second BattleFinished
                // event for this session.
                var sessionId = "SessionId=" + session.Project.Resolve<IToken>().AccessToken.Value;
                Assert.Single(DevToDev.Analytics.Events, e => e.StartsWith("BattleFinished ") && e.Contains(sessionId));

                // The next battle is an online one.
                Game.Click("BattleRewardPresenter/ClaimButton/Button");
                LobbyPlayer.OpenLobby(session);
                Game.Click("BottomButtons/BattleButton");
                // With the tutorial completed, the same button now creates a room on the server.
                Assert.True(Game.RunUntil(() => session.Server.Battles.Rooms.Any(), 5), "no room was entered");
            }
        }

        [Fact]
        public void EachBasicLessonRunsOnItsInputAndTheFinishedTutorialIsCompletedOnTheServer()
        {
            using (var session = new GameSession())
            {
                StartTutorial(session);
                var steps = session.Scene.Resolve<ITutorialEventHandler>();
                // Uses >= rather than ==, so a step passed over together with later ones still
                // counts as reached.
                Func<int, bool> reached = step => Game.RunUntil(() => steps.LastCompletedStepId >= step, 5);
                // Shoots at most 12 times, polling 0.6 seconds after each shot, and stops at the
                // first shot after which the step is reached; twelve misses fail with the step's
                // number, about 7.2 seconds of polling in all.
                Action<int> fireUntil = step => Assert.True(Enumerable.Range(0, 12).Any(i =>
                {
                    Game.Click("FireButton");
                    return Game.RunUntil(() => steps.LastCompletedStepId >= step, 0.6);
                }), "step " + step + " was not reached by shooting");
                Action takeFromBox = () =>
                {
                    Game.Click("PickupWindow/_view/_openButton");
                    // The item row appears only after the box opens, so it is waited for before it
                    // is tapped.
                    Assert.True(Game.RunUntil(() => Game.Find("PickupWindow/_view/_content/Item") != null, 3));
                    Game.Click("PickupWindow/_view/_content/Item");
                };

                // Move, then into the bushes.
                WalkTo(session, 0, 4, 2f);
                // Each lesson keeps the same rhythm: walk to a point, wait for the step that shows
                // its message, close it with Tap, then give the input the lesson asks for and wait
                // for its step.
                Assert.True(reached(TutorialStepStatics.FinishMove));
                WalkTo(session, 2, 6, 1.5f);
                Assert.True(reached(TutorialStepStatics.ShowMessageInBushes));
                Tap();
                Assert.True(reached(TutorialStepStatics.HideMessageInBushes));

                // Kill three bots by tapping fire, then reload.
                WalkTo(session, 0, 9, 1.5f);
                Assert.True(reached(TutorialStepStatics.ShowMessageBotAttack));
                Tap();
                fireUntil(TutorialStepStatics.ShowReloadAnimation);
                Game.Click("Reload");
                Assert.True(reached(TutorialStepStatics.UseReload));

                // Two more with the pistol, then three with the automatic weapon of the first slot.
                WalkTo(session, 0, 13, 1.5f);
                Assert.True(reached(TutorialStepStatics.ShowMessageSwipeShoot));
                Tap();
                fireUntil(TutorialStepStatics.SecondKillBySwipe);
                WalkTo(session, 0, 17, 1.5f);
                Assert.True(reached(TutorialStepStatics.ShowSwitchWeaponMessage));
                Tap();
                Game.Click("FirstWeaponSlot");
                Assert.True(reached(TutorialStepStatics.SwitchWeapon));
                fireUntil(TutorialStepStatics.TotalKillByAuto);

                // The steam kit from a box, then the barrels.
                WalkTo(session, 0, 21, 0.3f);
                Assert.True(reached(TutorialStepStatics.FinishMoveBeforePickup));
                takeFromBox();
                Assert.True(reached(TutorialStepStatics.ShowKitsMessage));
                Tap();
                Game.Wait(0.5);
                Game.Click("ControlView/SteamKit");
                Assert.True(reached(TutorialStepStatics.ShowInteractiveObjectMessage));
                Tap();
                fireUntil(TutorialStepStatics.KillAllInteractiveObject);

                // The sniper rifle from a box, and the bot it reaches.
                WalkTo(session, 0, 17, 0.3f);
                Assert.True(reached(TutorialStepStatics.FinishMoveBeforePickupSniperWeapon));
                takeFromBox();
                Assert.True(reached(TutorialStepStatics.ShowSniperMessage));
                Tap();
                WalkTo(session, 0, 14, 0.8f);
                Assert.True(reached(TutorialStepStatics.FinishMoveToSniperPosition));
                fireUntil(TutorialStepStatics.KillBotBySniper);

                // After the last lesson the tutorial ends as a skipped one does: finish popup,
                // completion on the server, rules popup, then rewards.
                session.WaitFor<BattleFinishPopup>();
                Assert.True(Game.RunUntil(() => session.Server.Accounts.All.Single().TutorialCompleted, 3));
                Game.Wait(1);
                Game.Click("BattleFinishPopup/ContinueButton");
                session.WaitFor<TutorialRulesPopup>();
                Game.Wait(1);
                Game.Click("TutorialRulesPopup/_closeButton");
                session.WaitFor<BattleRewardPresenter>(15);
            }
        }

        /// <summary>
        /// A touch on the screen, which closes a lesson's message, and the frames it takes.
        /// </summary>
        private static void Tap()
        {
            Game.Execute("tap 0 0");
            Game.Wait(0.3);
        }

        /// <summary>
        /// Walks the player with the joystick, a short hold at a time, until he stands within reach
        /// of the point (x, z) on the ground.
        /// </summary>
        private static void WalkTo(GameSession session, float x, float z, float reach)
        {
            var player = session.Scene.Resolve<IBattleManager>().PlayerUnitController.View.Transform;
            // At most 40 moves, each a hold of up to half a second and a 0.1-second wait, after
            // which the test fails.
            for (var i = 0; i < 40; i++)
            {
                // World x and z go into the vector's x and y; the player's height is ignored.
                var way = new Vector2(x - player.position.x, z - player.position.z);
                if (way.magnitude <= reach)
                {
                    return;
                }

                // Past the check above the distance is larger than reach, so it is not zero and
                // the division is defined. The unit direction is scaled to length 100 and the hold
                // is distance/4 seconds capped at 0.5: 8 units away gives 0.5, 1 unit gives 0.25,
                // so steps shrink near the target. InvariantCulture keeps a dot as the decimal
                // separator on any machine locale.
                Game.Execute(string.Format(CultureInfo.InvariantCulture, "drag Joystick {0} {1} {2}",
                    way.x / way.magnitude * 100, way.y / way.magnitude * 100, Mathf.Min(0.5f, way.magnitude / 4)));
                Game.Wait(0.1);
            }

            Assert.Fail("the player did not reach " + x + ", " + z);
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
            // Closing the popup, not tapping Skip as the first test does, starts the lessons.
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
                // The destroyable mapper counts units too, so 3 here means the two units checked
                // next plus the barrel; the wait also needs no active RoomPresenter.
                Assert.True(Game.RunUntil(() => GameSession.Find<RoomPresenter>() == null && session.Scene.Resolve<DestroyableIdMapper>().ItemById.Count == 3, 10),
                    "the player, the bot and the gas barrel did not come");
                Assert.Equal(2, session.Scene.Resolve<UnitIdMapper>().ItemById.Count);
                Game.Wait(0.5);
                WalkTo(session, 367, 353, 0.5f);

                // Every weapon lies before the player, who shoots a bot and picks one up.
                Game.Execute("load AnimationOffline");
                Assert.True(Game.RunUntil(() => GameSession.Find<RoomPresenter>() == null && session.Scene.Resolve<UnitIdMapper>().ItemById.Count == 3, 10),
                    "the player and the two bots did not come");
                // One scene container exists for each weapon in the server snapshot, so every
                // weapon was spawned on the client.
                Assert.Equal(session.Server.Snapshot.Weapons.Count,
                    UnityEngine.Object.FindObjectsOfType<NORLAVEX.Battle.SceneObjects.SceneObjectContainer>().Length);
                Game.Wait(0.5);
                Game.Click("FireButton");
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"You killed Player"), 3), "no bot was killed");
                WalkTo(session, 0, 3, 0.3f);
                Assert.True(Game.RunUntil(() => Game.Find("PickupWindow/_view/_pickupButton") != null, 2));
                Game.Click("PickupWindow/_view/_pickupButton");
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("\"Picked up "), 3), "nothing was picked up");
                // A successful pickup also closes the pickup window, which then no longer appears
                // in the screen text.
                Assert.True(Game.RunUntil(() => !Game.Screen().Contains("hud: PickupWindow"), 2), "the pickup window stayed open");
            }
        }
    }
}
