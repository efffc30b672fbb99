/*
 * Drives the game client through clicks, keys, drags and its text dump of the screen, while a
 * second player joins the same battle room over the battle protocol through a peer. Prepare sets
 * up the server's battle settings and puts that other account in a solo room, and Join then gets
 * the client into it, connects the peer and waits until the battle has started for both. Each test
 * then checks three things against each other: the server's room state, the client's resolved
 * scene objects, and the screen text. Each GameSession sits in a using block, so it is disposed
 * even when an assertion throws.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using NORLAVEX.Battle;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Minimap;
using NORLAVEX.Battle.Minimap.Marker;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Popups;
using NORLAVEX.Battle.Safezone;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.SceneObjects.Domain;
using NORLAVEX.Battle.Screens;
using NORLAVEX.Battle.Squad.UI.Minimap;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Room.RoomPresenter;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Rewards;
using Torderia.Messaging.Protocol.Dto.Enums;
using Xunit;
using P = Torderia.Messaging.Protocol;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The player's actions in a battle against the battle part of the server stand-in: the safe zone,
    /// the battle console, spectating and betting after death, emojis, and the battle's results in
    /// the finish popup and the lobby.
    /// </summary>
    public class BattleEventTests
    {
        [Fact]
        public void TheSafezoneIsAnnouncedShrinksAndHurtsThoseOutside()
        {
            using (var session = new GameSession())
            {
                // The human is the only player without the bot flag, so Single finds him whatever
                // the bot count is.
                var room = BattleTests.EnterBattle(session, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(10));
                var human = room.Players.Single(p => !p.IsBot);
                // Waits up to 15 seconds for the zone notification's timer to show. Health is
                // still 100 at this point, so the later drop below 100 must come from the zone.
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("hud: SafezoneNotification\n  _timerText: \"0:00:0"), 15), "no zone announced");
                // Formats every container's x and z with one decimal in the invariant culture, so
                // the expected text uses a dot separator, e.g. "(12.5, -3.0)" for a container at
                // (12.46, 0, -3.01).
                Assert.Equal(100, human.Health);

                // The minimap marks each thing lying round the player at its place and draws the zone and the next one.
                var loot = UnityEngine.Object.FindObjectsOfType<SceneObjectContainer>().Select(c => c.transform.position)
                    .Select(p => string.Format(CultureInfo.InvariantCulture, "\n  _mapTransform/MinimapMarker ({0:F1}, {1:F1})", p.x, p.z)).ToList();
                // Matching the marker count as well as each expected string means there is neither
                // a missing marker nor an extra one.
                Assert.True(Game.RunUntil(() => Regex.Matches(Game.Screen(), "MinimapMarker").Count == loot.Count && loot.All(Game.Screen().Contains), 2),
                    "the minimap does not mark the loot");
                // Ammo pickups must draw with the ammo sprite rather than a generic one, and at
                // least one must exist so that the All check is not passed vacuously.
                var ammoMarkers = UnityEngine.Object.FindObjectsOfType<MinimapMarker>().Where(m => m.SceneObjectModel.RuntimeType == PickupType.Ammo).ToList();
                Assert.NotEmpty(ammoMarkers);
                Assert.All(ammoMarkers, m => Assert.Equal("_ammoSprite", m.GetComponentInChildren<UnityEngine.UI.Image>().sprite.name));

                // A tap on the minimap opens the world map, and the back key closes it.
                Game.Click(GameSession.Find<MinimapView>().TouchButton.gameObject);
                // The world map counts as open while a WorldMapPresenter can be found, and as
                // closed once none is left.
                Assert.True(Game.RunUntil(() => GameSession.Find<WorldMapPresenter>() != null, 2), "the world map did not open");
                Game.Execute("key Escape");
                Assert.True(Game.RunUntil(() => GameSession.Find<WorldMapPresenter>() == null, 2), "the back key did not close the world map");
                // The zone's current and next radii are read on the client's SafezoneManager, and
                // the minimap circles are sized to twice those radii.
                var zone = session.Scene.Resolve<SafezoneManager>();
                var minimapZone = GameSession.Find<MinimapSafezone>().transform;
                var current = (UnityEngine.RectTransform) minimapZone.Find("_currentCircle");
                // The diameter is captured now, before the shrink, so the later check can compare
                // the circle's width against this starting value.
                var diameter = zone.Src.Radius * 2;
                Assert.True(Game.RunUntil(() => current.sizeDelta.x == diameter
                                                && ((UnityEngine.RectTransform) minimapZone.Find("_nextCircle")).sizeDelta.x == zone.Dst.Radius * 2, 2),
                    "the minimap does not draw the zone and the next one");

                // The second step's zone shrinks away from the player's place and hurts him there.
                Assert.True(Game.RunUntil(() => human.Health < 100, 10), "the zone did not hurt");
                // Only after the zone has started hurting must the drawn current circle be
                // narrower than the diameter captured before the shrink.
                Assert.True(Game.RunUntil(() => current.sizeDelta.x < diameter, 2), "the minimap's zone did not shrink");
                // Looks up the client's unit for the server's player by runtime id, and checks
                // that its health model and the HUD text both follow the server's value.
                var unit = session.Scene.Resolve<UnitIdMapper>().GetItem(human.RuntimeId);
                Assert.True(Game.RunUntil(() => unit.Model.Health.Value == human.Health
                                                && Game.Screen().Contains("HealthSlider/_healthValue: \"" + human.Health + "\""), 2));
            }
        }

        [Fact]
        public void KitsHealOrAreCanceledAndAGrenadeHurtsWhereItLands()
        {
            using (var session = new GameSession())
            {
                // No bots and a battle of 300 seconds, so only the two players are in the room and
                // the battle cannot end during the test.
                var other = Prepare(session, 0, TimeSpan.FromSeconds(300));
                var room = session.Server.Battles.Rooms.Single();
                using (var peer = Join(session, room, other))
                {
                    var human = room.Players.Single(p => p.Account != other);
                    var second = room.Players.Single(p => p.Account == other);
                    var unit = session.Scene.Resolve<IBattleManager>().PlayerUnitController;
                    // Because && binds tighter than ||, this takes every kit plus only the
                    // accessories whose DesignId is 1.
                    var loot = UnityEngine.Object.FindObjectsOfType<SceneObjectContainer>().Select(c => c.Model)
                        .Where(m => m is KitModel || m.DesignId == 1 && m is AccessoryModel);
                    // Picks the loot up through the pickup manager directly, with no walking. The
                    // counts expected next come from what lay on the ground.
                    session.Scene.Resolve<IPickupManager>().Pickup(new Collection<ISceneObjectModel>(loot.ToList()));
                    Assert.True(Game.RunUntil(() => unit.Inventory.MedicalKitsSlot.Count == 2 && unit.Inventory.SteamKitsSlot.Count == 2
                                                    && unit.Inventory.Accessories.Count == 1, 5), "nothing picked up");
                    // One hit from the peer's first weapon at full factor. The drop from 100 to 65
                    // shows that a hit deals 35.
                    peer.Send(new P.DealDamage {TargetId = human.RuntimeId, WeaponRuntimeId = second.Weapons[0].RuntimeId, DamageFactor = 1});
                    Assert.True(Game.RunUntil(() => unit.Model.Health.Value == 65, 5));

                    // A second tap cancels the medical kit being applied; the next one heals when its use ends.
                    var medkit = session.Server.Snapshot.MedicalKits.Single(k => k.Id == unit.Inventory.MedicalKitsSlot.Peek().DesignId);
                    Game.Click("ControlView/MedicalKit");
                    Game.Wait(0.5);
                    // This second tap, half a second into the use, must end the use as canceled,
                    // and the peer must receive that canceled end.
                    Game.Click("ControlView/MedicalKit");
                    Assert.True(Game.RunUntil(() => peer.Poll().OfType<P.UseKitEndSync>().Any(m => m.PlayerId == human.RuntimeId && m.Canceled), 5));
                    // Waiting the full activation time shows that the canceled kit neither heals
                    // late nor is used up.
                    Game.Wait(medkit.ActivationTime.TotalSeconds);
                    Assert.Equal(65, human.Health);
                    Assert.Equal(2, unit.Inventory.MedicalKitsSlot.Count);
                    Game.Click("ControlView/MedicalKit");
                    // The heal is capped at 100: a modifier of 50, for example, would give 115 and
                    // leave the health at 100. The timeout allows the activation time plus 3
                    // seconds.
                    Assert.True(Game.RunUntil(() => human.Health == System.Math.Min(100, 65 + (int) medkit.HealthModifierAbsolute), medkit.ActivationTime.TotalSeconds + 3));
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("HealthSlider/_healthValue: \"" + human.Health + "\"")
                                                    && unit.Inventory.MedicalKitsSlot.Count == 1, 2));
                    // Starting a steam kit takes one from its slot and sets an active kit right
                    // away.
                    Game.Click("ControlView/SteamKit");
                    Assert.True(Game.RunUntil(() => unit.Inventory.SteamKitsSlot.Count == 1 && unit.Inventory.ActiveKit != null, 4));

                    // The grenade thrown at the second player, six steps away, hurts him by its damage.
                    var grenade = (Design.Model.Entity.Accessories.Grenade) session.Server.Snapshot.AccessoryObjects.Single(a => a.Id == 1);
                    // Moves the second player six units along x from the human. The next
                    // half-second wait lets the client see the new place before the throw.
                    peer.Send(new P.UpdatePosition {Transform = new P.Dto.Simple.Transform(new P.Dto.Simple.Vector2(human.Position.X + 6, human.Position.Y), 0)});
                    Game.Wait(0.5);
                    // The drag on the accessory control throws the grenade. The target must then
                    // lose exactly the grenade's damage, and the human's accessory must be used
                    // up.
                    Game.Execute("drag ControlView/Accessory 50 0 0.3");
                    Assert.True(Game.RunUntil(() => second.Health == 100 - (int) grenade.Damage, 5), "the grenade did not hurt");
                    Assert.True(Game.RunUntil(() => unit.Inventory.Accessories.Count == 0, 2));
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("HealthSlider/_healthValue: \"" + second.Health + "\""), 2));

                    // The second player's throw shows on the player's game and hurts him there.
                    var light = UnityEngine.Object.FindObjectsOfType<SceneObjectContainer>().Select(c => c.Model).OfType<AccessoryModel>().Single();
                    var remote = session.Scene.Resolve<UnitIdMapper>().GetItem(second.RuntimeId);
                    // The peer picks that accessory up from the scene container. The client must
                    // then show it in the remote unit's inventory.
                    peer.Send(new P.PickupItem
                    {
                        ContainerId = session.Scene.Resolve<ISceneObjectManager>().SceneContainerId, RuntimeType = P.Dto.Enums.PickupType.Accessory,
                        RuntimeIds = {light.RuntimeId}
                    });
                    Assert.True(Game.RunUntil(() => remote.Inventory.Accessories.Count == 1, 5));
                    // Health is read before the throw, so any drop afterwards comes from the
                    // grenade landing at the human's position after the half-second delay.
                    var health = human.Health;
                    peer.Send(new P.UseAccessoryEnd {RuntimeId = light.RuntimeId, Position = human.Position, Delay = 0.5f});
                    Assert.True(Game.RunUntil(() => remote.Inventory.Accessories.Count == 0 && human.Health < health, 5), "the thrown grenade did not hurt");
                }
            }
        }

        [Fact]
        public void TheBattleConsoleKillsThePlayer()
        {
            using (var session = new GameSession())
            {
                var room = BattleTests.EnterBattle(session, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(60));
                // The battle counts as started once the server's room runs and the room screen has
                // closed.
                Assert.True(Game.RunUntil(() => room.Running && GameSession.Find<RoomPresenter>() == null, 15), "the battle did not start");

                // The K key goes to the battle console, which kills the player. The finish popup
                // must then appear within 5 seconds.
                Game.Execute("key K");
                session.WaitFor<BattleFinishPopup>(5);
                var human = room.Players.Single(p => !p.IsBot);
                Assert.False(human.Alive);
                var screen = Game.Screen();
                Assert.Contains("SoloEnd/YourPlace: \"2\"", screen);
                Assert.Contains("SoloEnd/SoloEndDescription: \"Suicide\"", screen);
            }
        }

        [Fact]
        public void TheFinishPopupShowsPlaceKillsDamageAndRatingAndTheLobbyGetsTheBattle()
        {
            using (var session = new GameSession())
            {
                var other = Prepare(session, 0, TimeSpan.FromSeconds(60));
                var account = session.Server.Accounts.All.Single(a => a != other);
                // Starting at 90 XP, the account is carried by this battle's reward to level 2, as
                // checked further down.
                account.Xp = 90;
                var room = session.Server.Battles.Rooms.Single();
                using (var peer = Join(session, room, other))
                {
                    var human = room.Players.Single(p => p.Account == account);
                    var second = room.Players.Single(p => p.Account == other);
                    // The human's own single hit on the second player is raised as a
                    // DealDamageNotify with the client's unit for that player as its target.
                    BattleTests.Notify<DealDamageNotify>(session, m =>
                    {
                        m.Target = session.Scene.Resolve<UnitIdMapper>().GetItem(second.RuntimeId);
                        m.WeaponRuntimeId = human.Weapons[0].RuntimeId;
                        m.DamageFactor = 1;
                    });
                    Assert.True(Game.RunUntil(() => second.Health < 100, 5));
                    // Three hits of 35 each deal 105, which is enough to kill the human from at
                    // most 100 health.
                    for (var i = 0; i < 3; i++)
                    {
                        peer.Send(new P.DealDamage {TargetId = human.RuntimeId, WeaponRuntimeId = second.Weapons[0].RuntimeId, DamageFactor = 1});
                    }

                    session.WaitFor<BattleFinishPopup>(5);
                    var screen = Game.Screen();
                    // With two players and the human dead first, he places 2 of 2. His damage is
                    // the 35 of his one hit, and his kills are 0.
                    Assert.Contains("SoloEnd/YourPlace: \"2\"", screen);
                    Assert.Contains("SoloEnd/TotalCount: \"/2\"", screen);
                    Assert.Contains("SoloEnd/SoloEndDescription: \"Killed by " + other.Name + " with Axe\"", screen);
                    Assert.Contains("BattlesResultsContainer/_kills: \"0\"", screen);
                    Assert.Contains("BattlesResultsContainer/_damage: \"35\"", screen);
                    Assert.Contains("BattlesResultsContainer/_rating: \"" + human.Rating + "\"", screen);
                }

                // The lobby gets the battle: its reward (XP 20 + 0.2 per damage), reaching the next level.
                Game.Click("BattleFinishPopup/ContinueButton");
                session.WaitFor<BattleRewardPresenter>();
                // The expected 27 is 20 plus 0.2 times 35 damage, which is 20 + 7.
                Assert.Contains("XpRewardItem/Amount: \"27\"", Game.Screen());
                Game.Click("BattleRewardPresenter/ClaimButton/Button");
                session.WaitFor<LevelupRewardPresenter>();
                Assert.Equal(2, account.Level);
                var stats = RoutesSocial.StatsOf(account);
                // The server's stats for the account record one battle, no wins and 35 damage.
                Assert.Equal(new[] {1, 0, 35}, new[] {stats.TotalBattles, stats.TotalWins, stats.TotalDamage});
                var me = LobbyPlayer.Me(session);
                // The standard quest counter with id 3 has counted the same 35 damage, and the
                // mailbox keeps the last place, 2.
                Assert.Equal(35, (int) me.Get("quests/status")["standardQuestCounters"].Single(q => (int) q["id"] == 3)["counter"]);
                Assert.Equal(2, (int) me.Get("mailbox/mails")["lastBattleResult"]["place"]);
            }
        }

        [Fact]
        public void ADeadPlayerSpectatesTheNextPlayerAndBetsOnTheWinner()
        {
            using (var session = new GameSession())
            {
                // Four bots plus the human and the other player make six players in the room.
                var other = Prepare(session, 4, TimeSpan.FromSeconds(60));
                var account = session.Server.Accounts.All.Single(a => a != other);
                var room = session.Server.Battles.Rooms.Single();
                using (var peer = Join(session, room, other))
                {
                    Game.Execute("key K");
                    // Continuing from the finish popup after the kill opens the solo spectator
                    // popup.
                    Game.Click(session.WaitFor<BattleFinishPopup>(5).name + "/ContinueButton");
                    session.WaitFor<SoloBattleSpectatorPopup>(5);
                    // Takes the names of the players still alive. The spectator must show one of
                    // them first.
                    var names = room.Players.Where(p => p.Alive).Select(p => p.Name).ToList();
                    Assert.True(Game.RunUntil(() => names.Any(n => Game.Screen().Contains("TargetName: \"" + n + "\"")), 5));
                    // Presses Next at most once per alive player, stopping once the other player
                    // is watched. Each press must change the watched name.
                    for (var i = 0; i < names.Count && !Game.Screen().Contains("TargetName: \"" + other.Name + "\""); i++)
                    {
                        var watched = Regex.Match(Game.Screen(), "TargetName: \"[^\"]*\"").Value;
                        Game.Click("SoloBattleSpectatorPopup/NextButton");
                        Assert.True(Game.RunUntil(() => !Game.Screen().Contains(watched), 5), "Next did not switch from " + watched);
                    }

                    var second = room.Players.Single(p => p.Account == other);
                    // The server reports through the peer that one spectator is watching the
                    // second player, and the client's counter shows the same 1.
                    Assert.True(Game.RunUntil(() => peer.Poll().OfType<P.SpectateUpdateSync>().Any(s => s.Spectators.Any(c => c.PlayerId == second.RuntimeId && c.Count == 1)), 5));
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("SpectatorCounter/_countText: \"1\""), 5));

                    // The minimap follows the spectated player from its next update and marks his shot at his place.
                    var minimap = GameSession.Find<MinimapView>();
                    // The map is offset by minus the scaled position, so the followed player's
                    // place lands at the minimap's center.
                    var followed = new UnityEngine.Vector3(second.Position.X, second.Position.Y) * -minimap.Scale;
                    Assert.True(Game.RunUntil(() => UnityEngine.Vector3.Distance(followed, minimap.MapTransform.localPosition) < 0.01f, 2),
                        "the minimap does not follow " + other.Name);
                    // A shot by the peer at a bot must put a shoot marker at the second player's
                    // place, formatted like the loot markers.
                    peer.Send(new P.WeaponShoot {TargetId = room.Players.First(p => p.IsBot).RuntimeId});
                    var shot = string.Format(CultureInfo.InvariantCulture, "_mapTransform/ShootMarker ({0:F1}, {1:F1})", second.Position.X, second.Position.Y);
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains(shot), 2), "no shot on the minimap");

                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("_betPresenter/_placeBetButton [button]") && Game.Screen().Contains("_betsInfo: \"Bets: 0\""), 5));
                    Game.Click("BettingWidget/_betPresenter/_placeBetButton");
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("_betsInfo: \"Bets: 1\""), 5));
                    // After the one bet, the human's wallet holds 9 tokens.
                    Assert.Equal(9, account.Wallet.Tokens);

                    // The one bet on kills the bots and wins.
                    foreach (var bot in room.Players.Where(p => p.IsBot).ToList())
                    {
                        for (var i = 0; i < 3; i++)
                        {
                            peer.Send(new P.DealDamage {TargetId = bot.RuntimeId, WeaponRuntimeId = second.Weapons[0].RuntimeId, DamageFactor = 1});
                        }
                    }

                    // The win shows a soft prize of 100, the second player is ranked first, and
                    // the lobby's mailbox holds a BetReward mail.
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("_winPanel/_prizeLayout/SoftRewardItem/Amount: \"100\""), 10), "no prize");
                    Assert.Equal(1, second.Order);
                    Assert.Contains(LobbyPlayer.Me(session).Get("mailbox/mails")["mails"], m => (string) m["messageType"] == "BetReward");
                }
            }
        }

        [Fact]
        public void TheServerRefusesKitsGrenadesSpectatingAndBetsThatAreNotAllowed()
        {
            using (var session = new GameSession())
            {
                var other = Prepare(session, 4, TimeSpan.FromSeconds(60));
                var account = session.Server.Accounts.All.Single(a => a != other);
                // An empty wallet makes the bet widget offer the not-enough-tokens button later,
                // once the human is dead.
                account.Wallet.Tokens = 0;
                var room = session.Server.Battles.Rooms.Single();
                using (var peer = Join(session, room, other))
                {
                    var bots = room.Players.Where(p => p.IsBot).ToList();
                    var second = room.Players.Single(p => p.Account == other);
                    // Five requests from the alive other player. Only the first bet may be
                    // accepted, so four refusals are expected.
                    foreach (var request in new Torderia.Messaging.NetMessage[]
                             {
                                 new P.UseKitBegin {RuntimeId = 999}, new P.UseAccessoryEnd {RuntimeId = 998, Delay = 1},
                                 new P.SpectatePlayer {TargetId = bots[0].RuntimeId}, new P.BetPlayer {TargetId = bots[0].RuntimeId},
                                 new P.BetPlayer {TargetId = bots[0].RuntimeId}
                             })
                    {
                        peer.Send(request);
                    }

                    var errors = new System.Collections.Generic.List<string>();
                    Assert.True(Game.RunUntil(() =>
                    {
                        // Collects the refusals across several polls until four have arrived. On
                        // failure, the message lists the refusals that were received.
                        errors.AddRange(peer.Poll().OfType<P.ValidationErrorSync>().Select(e => e.Text));
                        return errors.Count >= 4;
                    }, 5), string.Join("; ", errors));
                    // The refusals must arrive in the order the requests were sent: unknown kit,
                    // unknown grenade, spectating while alive, and the same bet a second time.
                    Assert.Equal(new[]
                    {
                        other.Name + " carries no kit 999", other.Name + " carries no grenade 998", "Only a dead player spectates",
                        "A bet on " + bots[0].RuntimeId + " is made already"
                    }, errors);
                    // The one accepted bet leaves the other player's wallet at 9 tokens.
                    Assert.Equal(9, other.Wallet.Tokens);

                    // Without tokens the dead player cannot bet; with fewer than five alive nobody can.
                    Game.Execute("key K");
                    Game.Click(session.WaitFor<BattleFinishPopup>(5).name + "/ContinueButton");
                    session.WaitFor<SoloBattleSpectatorPopup>(5);
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("_betPresenter/_notEnoughTokesButton [button]"), 5));
                    // Killing bots[1] after the human's death leaves four players alive out of
                    // six, so the next bet is refused as closed and the widget shows the closed
                    // button.
                    for (var i = 0; i < 3; i++)
                    {
                        peer.Send(new P.DealDamage {TargetId = bots[1].RuntimeId, WeaponRuntimeId = second.Weapons[0].RuntimeId, DamageFactor = 1});
                    }

                    peer.Send(new P.BetPlayer {TargetId = bots[2].RuntimeId});
                    Assert.True(Game.RunUntil(() => peer.Poll().OfType<P.ValidationErrorSync>().Any(e => e.Text == "Betting is closed"), 5));
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("_betPresenter/_bettingClosedButton [button]"), 5));
                }
            }
        }

        [Fact]
        public void AnEmojiShowsOnThePlayersUnitForEveryone()
        {
            using (var session = new GameSession())
            {
                var other = Prepare(session, 0, TimeSpan.FromSeconds(60));
                var room = session.Server.Battles.Rooms.Single();
                using (var peer = Join(session, room, other))
                {
                    var human = room.Players.Single(p => p.Account != other);
                    var second = room.Players.Single(p => p.Account == other);
                    var units = session.Scene.Resolve<UnitIdMapper>();

                    // The tapped emoji reaches the peer with code 1 and shows on the human's own
                    // unit.
                    Game.Click("EmojiPanel/_emojis/em_laugh");
                    Assert.True(Game.RunUntil(() => peer.Poll().OfType<P.ShowEmojiSync>().Any(m => m.PlayerId == human.RuntimeId && m.Emoji == 1), 5));
                    Assert.True(Game.RunUntil(() => Emoji(units.GetItem(human.RuntimeId)) == "em_laugh", 5));

                    // Emoji 3 from the peer shows as em_thumb on the second player's unit and
                    // leaves the human's emoji unchanged.
                    peer.Send(new P.ShowEmoji {Emoji = 3});
                    Assert.True(Game.RunUntil(() => Emoji(units.GetItem(second.RuntimeId)) == "em_thumb", 5));
                    Assert.Equal("em_laugh", Emoji(units.GetItem(human.RuntimeId)));
                }
            }
        }

        [Fact]
        public void ASquadIsGuidedToAPointAndItsDeadMemberBetsOnTheTeamThatWins()
        {
            using (var session = new GameSession())
            {
                // This test uses the lobby's squad flow instead of Prepare, because the room has
                // to be found by a ready team rather than entered directly.
                session.Start();
                session.WaitFor<LobbyPresenter>();
                Game.Wait(2);
                var profile = session.Project.Resolve<ILobbyProfileModel>();
                profile.TutorialCompleted = true;
                profile.LeaderboardItemModel.TotalBattles = 3;
                var battles = session.Server.Battles;
                var me = LobbyPlayer.Me(session);
                // Registers the mate through the lobby API and sets the battle timings under the
                // server's Sync lock, in the same way Prepare does.
                var mate = LobbyPlayer.Register(session.Server, "Mate");
                lock (session.Server.Sync)
                {
                    battles.Bots = 4;
                    battles.JoinTime = TimeSpan.FromSeconds(2);
                    battles.WaitTime = TimeSpan.FromSeconds(1);
                    battles.BattleTime = TimeSpan.FromSeconds(300);
                }

                // The squad block's team, readied by both: after the design's ready time the game finds the squad's room by itself.
                Game.Click("GameModeSwitcher/SquadButton");
                Assert.True(Game.RunUntil(() => me.Get("team/status")["team"] != null, 5));
                me.Post("team/invite", new {characterId = mate.CharacterId});
                mate.Post("team/invite/accept", new {inviteId = (string) mate.Get("team/invites/their")["invites"].Single()["id"]});
                mate.Post("team/ready", new { });
                Game.Click("LobbySquadPresenter/ReadyButton");
                // The player's ready tap, together with the mate's, leads to a room screen within
                // 30 seconds, and the room must be a squad room.
                session.WaitFor<RoomPresenter>(30);
                var room = battles.Rooms.Single();
                Assert.Equal(Design.Model.Enums.GameMode.Squad, room.Mode);
                var other = session.Server.Accounts.All.Single(a => a.CharacterId == mate.CharacterId);
                // Join does not tap the battle button here because the room is not solo. It only
                // connects the mate's peer.
                using (var peer = Join(session, room, other))
                {
                    var human = room.Players.Single(p => p.Account != null && p.Account != other);
                    var second = room.Players.Single(p => p.Account == other);
                    Assert.Equal(human.TeamId, second.TeamId);
                    // The human and the mate share a team id, and the room holds three distinct
                    // teams in all.
                    Assert.Equal(3, room.Players.Select(p => p.TeamId).Distinct().Count());

                    // A tap on the guide map guides the team there: the mate learns the point, the player sees how far it is.
                    Game.Execute("tap 0 0");
                    // The assignment inside the predicate keeps the first guide message polled, so
                    // its sender and endpoint can be checked afterwards.
                    var guide = default(P.GuideTeamSync);
                    Assert.True(Game.RunUntil(() => (guide = peer.Poll().OfType<P.GuideTeamSync>().FirstOrDefault()) != null, 5), "no guide");
                    Assert.Equal(human.RuntimeId, guide.PlayerId);
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("\n  GuideTeamMinimapPointer/_pointetText: \"."), 3), "no guide pointer");
                    // The flag pointer must sit exactly at the guide's endpoint.
                    Assert.True(Game.RunUntil(() => GameSession.Find<GuideTeamFlagMinimapPointer>()?.transform.localPosition
                                                    == new UnityEngine.Vector3(guide.Endpoint.X, guide.Endpoint.Y), 2), "no guide flag at the point");

                    Game.Execute("key K");
                    Game.Click(session.WaitFor<BattleFinishPopup>(5).name + "/ContinueButton");
                    // A dead squad member gets the squad spectator popup, which watches the mate.
                    session.WaitFor<SquadBattleSpectatorPopup>(5);
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("TargetName: \"" + other.Name + "\""), 5));
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("_betPresenter/_placeBetOnTeamButton [button]") && Game.Screen().Contains("_betsInfo: \"Bets: 0\""), 5));
                    // The bet is placed on the team rather than on a single player.
                    Game.Click("BettingWidget/_betPresenter/_placeBetOnTeamButton");
                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("_betsInfo: \"Bets: 1\""), 5));

                    foreach (var bot in room.Players.Where(p => p.IsBot).ToList())
                    {
                        for (var i = 0; i < 3; i++)
                        {
                            peer.Send(new P.DealDamage {TargetId = bot.RuntimeId, WeaponRuntimeId = second.Weapons[0].RuntimeId, DamageFactor = 1});
                        }
                    }

                    Assert.True(Game.RunUntil(() => Game.Screen().Contains("_winPanel/_prizeLayout/SoftRewardItem/Amount: \"100\""), 10), "no prize");
                    // The mate is ranked first, and only one player has order 1, even though the
                    // human is on the winning team.
                    Assert.Equal(new[] {1, 1}, new[] {second.Order, room.Players.Count(p => p.Order == 1)});
                }
            }
        }

        /// <summary>
        /// The emoji a unit's icon shows.
        /// </summary>
        private static string Emoji(NORLAVEX.Battle.Unit.IUnitController unit)
        {
            // Either null-conditional step gives null when the icon has no image or its image has
            // no sprite.
            return unit.View.EmojiIconPresenter.GetComponentInChildren<UnityEngine.UI.Image>()?.sprite?.name;
        }

        /// <summary>
        /// Taps the battle button (a ready squad's room screen is open already) and connects the other player once
        /// the battle is found; returns when the battle has started for both.
        /// </summary>
        private static BattleTests.SecondPlayer Join(GameSession session, BattleRoom room, Account other)
        {
            // Only a solo battle needs the battle button. A ready squad is already on its room
            // screen.
            if (room.Mode == Design.Model.Enums.GameMode.Solo)
            {
                Game.Click("BottomButtons/BattleButton");
            }

            session.WaitFor<RoomPresenter>();
            // Connects the other account's peer to the battle host, port and room id given by the
            // server.
            var peer = new BattleTests.SecondPlayer(session.Server.Battles.Host, session.Server.Battles.Port, room.Id, other.CharacterId);
            // The battle counts as started for both once the peer has a BattleStartedSync and the
            // client's room screen has closed.
            Assert.True(Game.RunUntil(() => peer.Poll().OfType<P.BattleStartedSync>().Any(), 10), "the battle did not start");
            Assert.True(Game.RunUntil(() => GameSession.Find<RoomPresenter>() == null, 5));
            // Ownership of the peer passes to the caller, and the tests dispose it with a using
            // block.
            return peer;
        }

        /// <summary>
        /// Starts the game to its lobby with short battles of that many bots, and puts another player,
        /// played by the test over the protocol, in a room for them.
        /// </summary>
        private static Account Prepare(GameSession session, int bots, TimeSpan battleTime)
        {
            // Waits for the lobby, then 2 more seconds before marking the tutorial as done.
            session.Start();
            session.WaitFor<LobbyPresenter>();
            Game.Wait(2);
            session.Project.Resolve<ILobbyProfileModel>().TutorialCompleted = true;
            var battles = session.Server.Battles;
            // The server settings, the registration and the entry are made under the server's Sync
            // lock, so that the server never sees half of the change.
            lock (session.Server.Sync)
            {
                battles.Bots = bots;
                battles.JoinTime = TimeSpan.FromSeconds(2);
                battles.WaitTime = TimeSpan.FromSeconds(1);
                battles.BattleTime = battleTime;
                var other = session.Server.Accounts.Register(session.Server.Snapshot, null);
                // The other account enters a solo room first, so the human's later tap on the
                // battle button joins that same room, which is why the tests can take
                // Rooms.Single().
                battles.Enter(other, Design.Model.Enums.GameMode.Solo);
                return other;
            }
        }
    }
}
