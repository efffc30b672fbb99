/*
 * Plays whole battles through the game's own input and screen text. Each test enters a battle with
 * a set number of bots, acts through tap, drag and click commands, and checks both the screen text
 * and the server's room state. EnterBattle readies the lobby and the server's battle timing, then
 * returns the room once every unit is mapped. Start then waits for the room screen to close.
 * Screen and Place read the screen as one string without carriage returns, so the patterns can
 * match line breaks as \n.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Room.RoomPresenter;
using NORLAVEX.Lobby.Screens;
using Xunit;
using P = Torderia.Messaging.Protocol;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The player's actions in a battle against the server stand-in's bots, from the controls on
    /// the screen to the server and back. Players start on a circle of radius 10 round the map's
    /// centre, the loot lies on a grid round it.
    /// </summary>
    public class BattleActionTests
    {
        [Fact]
        public void ThePlayerLandsWhereTheMapIsTappedAndWalksByTheStickWhileTheBotWalksToo()
        {
            using (var session = new GameSession())
            {
                var room = EnterBattle(session, 1);
                var human = room.Players.Single(p => !p.IsBot);
                // A tap on the room screen's map chooses the landing place, and the server stores
                // the same x and y as the player's position.
                Game.Execute("tap 5 -7");
                Assert.True(Game.RunUntil(() => Screen().Contains("world: LegBaseUnit (5.0, -7.0)\n  _targetContainer/InfoView"), 5));
                Assert.Equal(new P.Dto.Simple.Vector2(5, -7), human.Position);

                Start(session, room);
                // Place gives the coordinates as screen text, so any change in the string shows
                // the bot has moved.
                var bot = Place("Bot1");
                Assert.True(Game.RunUntil(() => Place("Bot1") != bot, 3), "the bot did not walk");

                // The design's move speed is 5 a second.
                Game.Execute("drag Joystick 0 100 0.6");
                Assert.Matches(@"world: LegBaseUnit \(5\.0, -[34]\.\d\)\n  _targetContainer/InfoView", Screen());
                // The server's copy lags the screen, so it is polled. The threshold -4.5 lies
                // between the start at -7 and the expected end near -4.
                Assert.True(Game.RunUntil(() => human.Position.Y > -4.5f, 2), "the server did not follow the player");
                // Left for 0.3 s is about 1.5 units, taking x from 5 to near 3.5, so the pattern
                // accepts 2.x or 3.x.
                Game.Execute("drag Joystick -100 0 0.3");
                Assert.Matches(@"world: LegBaseUnit \([23]\.\d, -[34]\.\d\)\n  _targetContainer/InfoView", Screen());
            }
        }

        [Fact]
        public void ShotsAtTheTargetInRangeHitAimedOnesCriticallyCloseOnesScratchAndTheKillDropsADeathBox()
        {
            using (var session = new GameSession())
            {
                // Two bots. Landing at (-5, -3) must put Bot2 in range of the second weapon and
                // Bot1 out of it, as the marker checks below require.
                var room = EnterBattle(session, 2);
                Game.Execute("tap -5 -3");
                Start(session, room);
                var bot = room.Players.Single(p => p.Name == "Bot2");
                var hits = new List<HitType>();
                // Records the hit type of every damage sync the client receives, in order, for the
                // sequence check below.
                session.Scene.Resolve<IMessageSubscriber>().Subscribe<DealDamageSync>(m => hits.Add(m.HitType));

                Game.Execute("click SecondWeaponSlot");
                Assert.True(Game.RunUntil(() => Screen().Contains("_activeMarker\n  _targetContainer/TargetSelectableView/_nameTextMesh: \"Bot2\""), 2));
                Assert.DoesNotContain("Marker\n  _targetContainer/TargetSelectableView/_nameTextMesh: \"Bot1\"", Screen());
                Game.Wait(0.5);
                Game.Execute("click FireButton");
                // A plain click fires one standard shot; the bot's slider must then read 80.
                Assert.True(Game.RunUntil(() => Screen().Contains("\"Bot2\"\n  _targetContainer/TargetSelectableView/_canvasContainer/HealthSlider/_healthValue: \"80\""), 2));
                // Dragging the fire button aims and then releases. The aimed shot is expected to
                // be critical and to bring the bot to 40.
                Game.Execute("drag FireButton 0 -100 0.5");
                Assert.True(Game.RunUntil(() => bot.Health == 40, 2), "the aimed shot did not hit");

                // Walking down for 1.5 s, about 7.5 units, brings the player close to the bot,
                // where the remaining shots are expected to scratch.
                Game.Execute("drag Joystick 0 -100 1.5");
                // At most six shots, and the loop stops as soon as the bot dies, so no shot is
                // fired at a dead target.
                for (var i = 0; i < 6 && bot.Alive; i++)
                {
                    Game.Execute("click FireButton");
                    Game.Wait(0.5);
                }

                // Waits up to 2 s for six hits. The equality check after it reports any shortfall
                // or wrong type.
                Game.RunUntil(() => hits.Count >= 6, 2);
                Assert.Equal(new[] {HitType.Standard, HitType.Critical, HitType.Scratch, HitType.Scratch, HitType.Scratch, HitType.Scratch}, hits);
                // The alive count drops to 2 of the three players once Bot2 dies.
                Assert.True(Game.RunUntil(() => Screen().Contains("_notificationText: \"You killed Bot2\"") && Screen().Contains("world: Death box (")
                                                && Screen().Contains("_aliveCountText: \"2\""), 2));
                Assert.Equal(1, room.Players.Single(p => !p.IsBot).Kills);
            }
        }

        [Fact]
        public void ItemsArePickedUpFromABoxUntilTheBackpackIsFullAndFromTheGroundWhileTheColtReloadsWhenNotFull()
        {
            using (var session = new GameSession())
            {
                var room = EnterBattle(session, 1);
                var human = room.Players.Single(p => !p.IsBot);
                // Landing at (0, -3) puts the loot box within reach at once, so its open button
                // shows.
                Game.Execute("tap 0 -3");
                Start(session, room);
                Assert.True(Game.RunUntil(() => Screen().Contains("_view/_name: \"Loot box\"\n  _view/_openButton [button]"), 2));
                Game.Execute("click _openButton");
                Assert.True(Game.RunUntil(() => Regex.Matches(Screen(), "_view/_content/Item/Name").Count == 5, 2));
                // Five items lie in the box. Each click takes the first one, and the count must
                // fall to i, ending with one item left.
                for (var i = 4; i > 0; i--)
                {
                    Game.Execute("click Item");
                    Assert.True(Game.RunUntil(() => Regex.Matches(Screen(), "_view/_content/Item/Name").Count == i, 2));
                }

                // The fifth item finds the small backpack full at 4/4, so it stays in the box and
                // a message is shown instead.
                Game.Execute("click Item");
                Game.Execute("click _inventoryButton/_openButton");
                Game.Wait(0.5);
                Assert.Contains("Canvas/Text: \"No room in the backpack\"", Screen());
                Assert.Single(Regex.Matches(Screen(), "_view/_content/Item/Name"));
                Assert.Contains("_content/_backpack: \"Small backpack 4/4\"", Screen());

                // Short steps down to the AK, three below.
                Assert.True(Enumerable.Range(0, 8).Any(i =>
                {
                    Game.Execute("drag Joystick 0 -100 0.15");
                    return Game.RunUntil(() => Screen().Contains("_view/_name: \"AK\"\n  _view/_pickupButton [button]"), 0.5);
                }), "the AK was not reached");
                Game.Execute("click _pickupButton");
                Assert.True(Game.RunUntil(() => Screen().Contains("_content/_weapons: \"AK, Colt\""), 2));
                // Picking up the AK drops the Axe it replaces onto the ground, so the Axe's name
                // appears in the world.
                Assert.True(Game.RunUntil(() => Screen().Contains("_view/_name: \"Axe\""), 1), "the swapped weapon did not fall");
                Assert.Equal(new[] {"AK", "Colt"}, human.Weapons.Select(w => w.Design.DesignName));

                Game.Execute("click SecondWeaponSlot");
                Game.Wait(0.5);
                Assert.Contains("SecondWeaponSlot [button, disabled]", Screen());
                // With a full magazine, reload does nothing and the progress text stays empty.
                Game.Execute("click Reload");
                Game.Wait(0.2);
                Assert.Contains("Reload/Progress: \"\"", Screen());
                Game.Execute("click FireButton");
                Game.Wait(0.5);
                Game.Execute("click FireButton");
                Game.Wait(0.5);
                Game.Execute("click Reload");
                // After two shots the reload runs and shows 1 to 99 % progress. It refills the two
                // rounds, leaving 28 light ammo.
                Assert.True(Game.RunUntil(() => Regex.IsMatch(Screen(), "Reload/Progress: \"[1-9]\\d?%\""), 1));
                Assert.True(Game.RunUntil(() => Screen().Contains("SecondWeaponSlot/Ammo: \"8/8\""), 2));
                Assert.Contains("_content/_ammo: \"Light ammo 28\"", Screen());

                Game.Execute("click FireButton");
                Game.Wait(0.5);
                // The second reload click, 0.5 s later, cancels the first, so after 1.5 s the Colt
                // still holds 7 of 8 and no progress is shown.
                Game.Execute("click Reload");
                Game.Wait(0.5);
                Game.Execute("click Reload");
                Game.Wait(1.5);
                Assert.Contains("SecondWeaponSlot/Ammo: \"7/8\"", Screen());
                Assert.Contains("Reload/Progress: \"\"", Screen());
            }
        }

        /// <summary>
        /// Starts the game to its lobby, gives the battles of the server stand-in the bots and time
        /// to choose a landing place, and taps the battle button; returns the room once every player
        /// stands on the room screen's map.
        /// </summary>
        private static BattleRoom EnterBattle(GameSession session, int bots)
        {
            session.Start();
            session.WaitFor<LobbyPresenter>();
            Game.Wait(2);
            session.Project.Resolve<ILobbyProfileModel>().TutorialCompleted = true;
            var battles = session.Server.Battles;
            battles.Bots = bots;
            // A 1 s join and a 3 s wait leave time to tap a landing place before the start. The 60
            // s battle time keeps the battle running through the test.
            battles.JoinTime = TimeSpan.FromSeconds(1);
            battles.WaitTime = TimeSpan.FromSeconds(3);
            battles.BattleTime = TimeSpan.FromSeconds(60);
            Game.Click("BottomButtons/BattleButton");
            session.WaitFor<RoomPresenter>();
            // Every player, the bots and the human, must have a mapped unit before the room is
            // returned.
            Assert.True(Game.RunUntil(() => session.Scene.Resolve<UnitIdMapper>().ItemById.Count == bots + 1, 10));
            return battles.Rooms.Single();
        }

        private static void Start(GameSession session, BattleRoom room)
        {
            // The battle counts as started once the server's room is running and the client has
            // left the room screen.
            Assert.True(Game.RunUntil(() => room.Running && GameSession.Find<RoomPresenter>() == null, 10), "the battle did not start");
        }

        private static string Screen()
        {
            // Drops carriage returns so that patterns using \n match whatever line endings the
            // screen text has.
            return Game.Screen().Replace("\r", string.Empty);
        }

        /// <summary>
        /// Where the screen shows the named player.
        /// </summary>
        private static string Place(string name)
        {
            // The name line must follow the unit's position line directly. Without a match the
            // group value is empty, so callers compare the strings rather than parse them.
            return Regex.Match(Screen(), @"world: LegBaseUnit \(([^)]*)\)\n  [^\n]*_nameTextMesh: """ + name + "\"").Groups[1].Value;
        }
    }
}
