/*
 * Runs the game client against the session's server from the lobby's battle button. The tests
 * cover finding a room, starting, finishing with results, authorization, validation errors,
 * reconnecting and the full round trip of battle messages. EnterBattle and Notify are internal
 * helpers the tests share. SecondPlayer joins a room as a raw protocol client, so a test can send
 * requests the human's client never would and read what the server sends back. The message test
 * subscribes to every domain sync type by reflection through Record and compares what arrived with
 * its expected lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using LiteNetLib;
using NORLAVEX.Battle;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Popups;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Room.RoomPresenter;
using NORLAVEX.Lobby.Screens;
using Torderia.Messaging;
using Torderia.Messaging.IO;
using Xunit;
using Domain = NORLAVEX.Battle.Messages.Domain.Sync;
using Prewarm = NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using P = Torderia.Messaging.Protocol;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The battle from the lobby's battle button, against the battle part of the server stand-in.
    /// </summary>
    public class BattleTests
    {
        [Fact]
        public void TheBattleButtonFindsARoomAndTheBattleAwaitsStartsAndFinishesWithResults()
        {
            using (var session = new GameSession())
            {
                // A 1.5 s wait and a 2 s battle keep the whole battle, and its finish, within the
                // later timeouts.
                var room = EnterBattle(session, TimeSpan.FromSeconds(1.5), TimeSpan.FromSeconds(2));
                session.WaitFor<RoomPresenter>();
                // Two units: the human and one other player.
                Assert.True(Game.RunUntil(() => session.Scene.Resolve<UnitIdMapper>().ItemById.Count == 2, 10));
                Assert.NotNull(session.Scene.Resolve<IBattleManager>().PlayerUnitController);
                Assert.All(room.Players, p => Assert.NotNull(p.Peer));
                var destroyables = session.Scene.Resolve<DestroyableIdMapper>().ItemById;
                // Every player and every interactive object of the snapshot must be registered as
                // destroyable.
                Assert.Equal(room.Players.Count + session.Server.Snapshot.InteractiveObjects.Count, destroyables.Count);
                // The number of scene object containers in the scene must equal this sum of the
                // snapshot's loot counts.
                Assert.Equal(session.Server.Snapshot.Weapons.Count - 2 + session.Server.Snapshot.Ammos.Count + 1 + session.Server.Snapshot.MedicalKits.Count
                             + session.Server.Snapshot.SteamKits.Count + session.Server.Snapshot.AccessoryObjects.Count,
                    UnityEngine.Object.FindObjectsOfType<NORLAVEX.Battle.SceneObjects.SceneObjectContainer>().Length);

                Assert.True(Game.RunUntil(() => GameSession.Find<RoomPresenter>() == null, 10), "the battle did not start");
                // The HUD's alive counter shows both players once the battle has begun.
                Assert.True(Game.RunUntil(() => Game.Screen().Replace("\r", string.Empty).Contains("hud: BattleStats\n  _aliveCountText: \"2\""), 2));

                var popup = session.WaitFor<BattleFinishPopup>(10);
                var account = session.Server.Accounts.All.Single();
                var human = room.Players.Single(p => p.Account == account);
                Assert.Equal(1, human.Order);
                // Order 1 is a win, so the finish popup's Win child must be active.
                Assert.True(popup.transform.Find("Win").gameObject.activeSelf);
                Assert.Contains("BattlesResultsContainer/_rating: \"" + human.Rating + "\"", Game.Screen());
                // The account rating must have grown from 1000 by exactly the battle rating the
                // popup shows.
                Assert.Equal(1000 + human.Rating, account.Rating);
                Assert.True(Game.RunUntil(() => room.Status == BattleRoom.Closed, 2), "the room was not closed");

                Game.Click("BattleFinishPopup/ContinueButton");
                session.WaitFor<LobbyPresenter>();
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("BottomButtons/BattleButton/Text: \"Battle\""), 5));

                // The battle's end reaches the statistics of the project, which outlive the battle scene.
                var sessionId = "SessionId=" + session.Project.Resolve<IToken>().AccessToken.Value;
                Assert.Contains(DevToDev.Analytics.Events, e => e.StartsWith("BattleFinished ") && e.Contains("Count=1") && e.Contains(sessionId));
            }
        }

        [Fact]
        public void TheClientAuthorizesAndAValidationErrorFromTheServerIsLogged()
        {
            using (var session = new GameSession())
            using (var log = new StringWriter())
            {
                // Console output is captured so the client's log can be read. The finally block
                // restores the old writer, so later tests log normally.
                var console = System.Console.Out;
                System.Console.SetOut(log);
                try
                {
                    // A 30 s wait keeps the battle from starting, which the suicide check below
                    // needs.
                    var room = EnterBattle(session, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(30));
                    session.WaitFor<RoomPresenter>();
                    var human = room.Players.Single(p => !p.IsBot);
                    // Both the server's peer and the client's player id must be known before any
                    // notify is sent.
                    Assert.True(Game.RunUntil(() => human.Peer != null && session.Scene.Resolve<IBattleManager>().PlayerId == human.RuntimeId, 10));

                    var selected = new List<KeyValuePair<int, UnityEngine.Vector3>>();
                    session.Scene.Resolve<IMessageSubscriber>().Subscribe<Domain.SelectPositionSync>(m => selected.Add(new KeyValuePair<int, UnityEngine.Vector3>(m.PlayerId, m.Position)));
                    // The client sends Unity's (x, y, z), and the server keeps x and z as its
                    // Vector2. So (4, 0, 7) becomes (4, 7), and the echoed sync carries the
                    // human's runtime id.
                    Notify<SelectPositionNotify>(session, m => m.Position = new UnityEngine.Vector3(4, 0, 7));
                    Assert.True(Game.RunUntil(() => selected.Any(), 5));
                    Assert.Equal(new KeyValuePair<int, UnityEngine.Vector3>(human.RuntimeId, new UnityEngine.Vector3(4, 0, 7)), selected.Single());
                    Assert.Equal(new P.Dto.Simple.Vector2(4, 7), human.Position);

                    // Suicide is refused while the battle awaits its start. The refusal reaches
                    // only the log, and the human stays alive.
                    Notify<SuicideNotify>(session, m => { });
                    Assert.True(Game.RunUntil(() => log.ToString().Contains("Validation Error: Suicide is not allowed before the start"), 5));
                    Assert.True(human.Alive);
                }
                finally
                {
                    System.Console.SetOut(console);
                }
            }
        }

        [Fact]
        public void AReconnectFromTheLobbyRestoresTheRunningBattle()
        {
            using (var session = new GameSession())
            {
                var room = EnterBattle(session, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(60));
                // Waits for a running battle with its HUD shown, so the restart leaves a battle to
                // reconnect to.
                Assert.True(Game.RunUntil(() => room.Running && GameSession.Find<RoomPresenter>() == null && Game.Screen().Contains("hud: BattleStats"), 15));

                session.Restart();
                session.WaitFor<LobbyPresenter>();
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("BottomButtons/BattleButton/Text: \"Reconnect\""), 10));
                var human = room.Players.Single(p => !p.IsBot);
                // The position is changed on the server while the client is away, so the restored
                // unit must take it from the server: (6, -3) becomes Unity's (6, 0, -3).
                human.Position = new P.Dto.Simple.Vector2(6, -3);

                Game.Click("BottomButtons/BattleButton");
                Assert.True(Game.RunUntil(() => GameSession.Find<LobbyPresenter>() == null && GameSession.Find<RoomPresenter>() == null
                                                && Game.Screen().Contains("hud: BattleStats"), 15));
                var unit = session.Scene.Resolve<IBattleManager>().PlayerUnitController;
                Assert.Equal(new UnityEngine.Vector3(6, 0, -3), unit.View.Transform.position);
                Assert.Equal(2, session.Scene.Resolve<UnitIdMapper>().ItemById.Count);
                Assert.NotNull(human.Peer);
            }
        }

        [Fact]
        public void EverySyncReachesItsDomainMessageAndEveryNotifyReachesTheWire()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.WaitFor<LobbyPresenter>();
                Game.Wait(2);
                session.Project.Resolve<ILobbyProfileModel>().TutorialCompleted = true;
                var battles = session.Server.Battles;
                Account other;
                BattleRoom room;
                // The battle settings and the second account's room entry are changed under the
                // server's lock, which guards its shared state.
                lock (session.Server.Sync)
                {
                    // With no bots, the room holds only the human and the second player, so one
                    // kill ends the battle and a finish sync is expected.
                    battles.Bots = 0;
                    battles.JoinTime = TimeSpan.FromSeconds(2);
                    battles.WaitTime = TimeSpan.FromSeconds(1);
                    battles.BattleTime = TimeSpan.FromSeconds(60);
                    other = session.Server.Accounts.Register(session.Server.Snapshot, null);
                    // The second account enters first, and the human's click is expected to join
                    // this same solo room.
                    room = battles.Enter(other, Design.Model.Enums.GameMode.Solo);
                }

                Game.Click("BottomButtons/BattleButton");
                session.WaitFor<RoomPresenter>();
                // The character id of the second account is what the second player authorizes
                // with.
                using (var peer = new SecondPlayer(battles.Host, battles.Port, room.Id, other.CharacterId))
                {
                    Assert.True(Game.RunUntil(() => peer.Poll().OfType<P.BattleStartedSync>().Any(), 10), "the battle did not start");
                    var human = room.Players.Single(p => p.Account != other);
                    var second = room.Players.Single(p => p.Account == other);
                    var seen = new List<Type>();
                    var subscriber = session.Scene.Resolve<IMessageSubscriber>();
                    // Subscribes a recorder for every concrete sync type in the domain Sync
                    // namespace, so any sync the client raises is noted in seen.
                    foreach (var type in typeof(Domain.UpdatePositionSync).Assembly.GetTypes()
                                 .Where(t => t.Namespace == typeof(Domain.UpdatePositionSync).Namespace && !t.IsAbstract && typeof(IMessageSync).IsAssignableFrom(t)))
                    {
                        // Record is generic and the type is known only at run time, hence
                        // MakeGenericMethod. GetMethod by name finds Record only because it is
                        // public.
                        typeof(BattleTests).GetMethod(nameof(Record)).MakeGenericMethod(type).Invoke(null, new object[] {subscriber, seen});
                    }

                    // The scene objects supply the runtime ids the requests need: the first box to
                    // open and the ammo on the ground to pick up.
                    var items = UnityEngine.Object.FindObjectsOfType<NORLAVEX.Battle.SceneObjects.SceneObjectContainer>().Select(c => c.Model).ToList();
                    var scene = session.Scene.Resolve<NORLAVEX.Battle.SceneObjects.ISceneObjectManager>().SceneContainerId;
                    var ammos = items.OfType<NORLAVEX.Battle.SceneObjects.Domain.AmmoModel>().ToList();
                    // These are the second player's requests, each expected to reach the human's
                    // client as one of the domain syncs listed below. The DealDamage at factor 0.4
                    // from the second player's first weapon is what leaves the human at 86.
                    foreach (var request in new NetMessage[]
                             {
                                 new P.UpdatePosition {Transform = new P.Dto.Simple.Transform(new P.Dto.Simple.Vector2(1, 2), 90)},
                                 new P.SelectWeapon {Slot = 1}, new P.ReloadWeaponBegin(), new P.ReloadWeaponEnd {AmmoCount = 5},
                                 new P.ReloadWeaponEnd(), new P.WeaponShoot {TargetId = human.RuntimeId},
                                 new P.OpenBox {RuntimeId = items.OfType<NORLAVEX.Battle.SceneObjects.Domain.BoxModel>().First().RuntimeId}, new P.ShowEmoji {Emoji = 2},
                                 new P.PickupItem {ContainerId = scene, RuntimeType = P.Dto.Enums.PickupType.Ammo, RuntimeIds = {ammos[0].RuntimeId}},
                                 new P.DealDamage {TargetId = human.RuntimeId, WeaponRuntimeId = second.Weapons[0].RuntimeId, DamageFactor = 0.4f}
                             })
                    {
                        peer.Send(request);
                    }

                    var relayed = new[]
                    {
                        typeof(Domain.UpdatePositionSync), typeof(Domain.SelectWeaponSlotSync), typeof(Domain.ReloadWeaponBeginSync),
                        typeof(Domain.ReloadWeaponFinishSync), typeof(Domain.ReloadWeaponCancelSync), typeof(Domain.WeaponShootSync),
                        typeof(Domain.OpenBoxSync), typeof(Domain.ShowEmojiSync), typeof(Domain.PickupItemSync), typeof(Domain.DealDamageSync)
                    };
                    // The failure message lists the sync types that never arrived.
                    Assert.True(Game.RunUntil(() => relayed.All(seen.Contains), 10), "not received: " + string.Join(", ", relayed.Except(seen).Select(t => t.Name)));
                    Assert.Equal(86, human.Health);

                    var units = session.Scene.Resolve<UnitIdMapper>();
                    // The human's own notifies follow, each expected to reach the second player's
                    // wire as a protocol sync.
                    var target = units.GetItem(second.RuntimeId);
                    Notify<SelectWeaponSlotNotify>(session, m => m.Slot = 1);
                    Notify<ReloadWeaponBeginNotify>(session, m => { });
                    Notify<ReloadWeaponCancelNotify>(session, m => { });
                    Notify<ReloadWeaponFinishNotify>(session, m => m.AmmoCount = 3);
                    Notify<PickupItemNotify>(session, m =>
                    {
                        m.ContainerId = scene;
                        m.RuntimeType = P.Dto.Enums.PickupType.Ammo;
                        m.RuntimeIds.Add(ammos[1].RuntimeId);
                    });
                    Notify<OpenBoxNotify>(session, m => m.RuntimeId = 6);
                    Notify<ShowEmojiNotify>(session, m => m.EmojiId = 1);
                    Notify<UpdatePositionNotify>(session, m => m.Position = new UnityEngine.Vector3(3, 0, 4));
                    Notify<WeaponShootNotify>(session, m => m.Target = target);
                    // The target position notify has no wire sync in the list below. It is checked
                    // instead as a domain TargetPositionSync in seen.
                    Notify<TargetPositionNotify>(session, m => m.TargetId = second.RuntimeId);
                    // Three full hits on the second player: two of 35 take 70, and the third is
                    // reported as the 30 left, which kills it.
                    for (var i = 0; i < 3; i++)
                    {
                        Notify<DealDamageNotify>(session, m =>
                        {
                            m.Target = target;
                            m.WeaponRuntimeId = human.Weapons[0].RuntimeId;
                            m.DamageFactor = 1;
                        });
                    }

                    // Poll hands out each message once and then clears its buffer, so received
                    // gathers messages across the loop's polls.
                    var received = new List<NetMessage>();
                    var sent = new[]
                    {
                        typeof(P.SelectWeaponSync), typeof(P.ReloadWeaponBeginSync), typeof(P.ReloadWeaponEndSync),
                        typeof(P.PickupItemSync), typeof(P.OpenBoxSync), typeof(P.ShowEmojiSync), typeof(P.UpdatePositionSync),
                        typeof(P.WeaponShootSync), typeof(P.DealDamageSync), typeof(P.PlayerKilledSync), typeof(P.BattleFinishedSync)
                    };
                    Assert.True(Game.RunUntil(() =>
                    {
                        received.AddRange(peer.Poll());
                        return sent.All(t => received.Any(t.IsInstanceOfType)) && seen.Contains(typeof(Domain.TargetPositionSync));
                    }, 10), "not sent: " + string.Join(", ", sent.Where(t => !received.Any(t.IsInstanceOfType)).Select(t => t.Name)));
                    Assert.Contains(received.OfType<P.UpdatePositionSync>(), m => m.PlayerId == human.RuntimeId && m.Transform.Position.Equals(new P.Dto.Simple.Vector2(3, 4)));
                    // The killed second player finishes second of two.
                    Assert.Equal(2, received.OfType<P.BattleFinishedSync>().Single().Order);
                    Assert.Equal(new[] {35, 35, 30}, received.OfType<P.DealDamageSync>().Where(m => m.PlayerId == human.RuntimeId).Select(m => m.DamageAmount));
                    Assert.Equal(1, human.Kills);

                    session.WaitFor<BattleFinishPopup>();
                    Assert.Contains("BattlesResultsContainer/_kills: \"1\"", Game.Screen());
                    // The result screen's damage is the 100 dealt by the three hits: 35 + 35 + 30.
                    Assert.Contains("BattlesResultsContainer/_damage: \"100\"", Game.Screen());
                }
            }
        }

        /// <summary>
        /// Adds typeof(T) to seen on every delivery, so a type may be listed several times. The
        /// tests only ask whether it is there.
        /// </summary>
        public static void Record<T>(IMessageSubscriber subscriber, List<Type> seen) where T : NORLAVEX.Battle.Messages.Domain.IMessage
        {
            subscriber.Subscribe<T>(m => seen.Add(typeof(T)));
        }

        /// <summary>
        /// Starts the game to its lobby, makes the battles of the server stand-in short, and taps
        /// the battle button; returns the room the player entered.
        /// </summary>
        internal static BattleRoom EnterBattle(GameSession session, TimeSpan waitTime, TimeSpan battleTime, TimeSpan? joinTime = null)
        {
            session.Start();
            session.WaitFor<LobbyPresenter>();
            Game.Wait(2);
            // A new player's first battle is the battle tutorial; these are later battles.
            session.Project.Resolve<ILobbyProfileModel>().TutorialCompleted = true;
            var battles = session.Server.Battles;
            // The join time falls back to 1 s when none is given.
            battles.JoinTime = joinTime ?? TimeSpan.FromSeconds(1);
            battles.WaitTime = waitTime;
            battles.BattleTime = battleTime;
            Game.Click("BottomButtons/BattleButton");
            // Gives the server up to 5 s to put the player into a room. Single then requires
            // exactly one room.
            Assert.True(Game.RunUntil(() => battles.Rooms.Any(), 5), "no room was entered");
            return battles.Rooms.Single();
        }

        /// <summary>
        /// The notifier hands out the message instance, and fill sets its fields before Send, so
        /// callers state only the fields they need.
        /// </summary>
        internal static void Notify<T>(GameSession session, Action<T> fill) where T : IMessageNotify
        {
            var notifier = session.Scene.Resolve<IMessageNotifier>();
            var message = notifier.GetMessage<T>();
            fill(message);
            notifier.Send(message);
        }

        /// <summary>
        /// A second player of the room, playing through the protocol as another game would.
        /// </summary>
        internal sealed class SecondPlayer : IDisposable
        {
            /// <summary>
            /// Maps each message id to its type by creating one instance of every concrete
            /// NetMessage subclass and reading its Id. Each type needs a parameterless constructor,
            /// and two types sharing an id would make ToDictionary throw.
            /// </summary>
            private static readonly Dictionary<MessageId, Type> Types = typeof(P.Authorize).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(NetMessage)) && !t.IsAbstract)
                .ToDictionary(t => ((NetMessage) Activator.CreateInstance(t)).Id);

            private readonly EventBasedNetListener _listener = new EventBasedNetListener();
            private readonly NetManager _manager;
            private readonly List<NetMessage> _received = new List<NetMessage>();
            /// <summary>
            /// Set only when the connection is made, so Send works only after that.
            /// </summary>
            private NetPeer _peer;

            public SecondPlayer(string host, int port, string roomId, string characterId)
            {
                _manager = new NetManager(_listener);
                // Authorization is the first message sent on the connection.
                _listener.PeerConnectedEvent += peer =>
                {
                    _peer = peer;
                    Send(new P.Authorize {CharacterId = characterId});
                };
                // Each packet holds a one-byte message id followed by the body. The id picks the
                // type to create, and the packet is recycled once read.
                _listener.NetworkReceiveEvent += (peer, packet, channel, method) =>
                {
                    var reader = new TinyNetReader();
                    reader.SetBytes(packet.RawData, packet.Position, packet.AvailableBytes);
                    var message = (NetMessage) Activator.CreateInstance(Types[(MessageId) reader.ReadByte()]);
                    message.Deserialize(reader);
                    _received.Add(message);
                    packet.Recycle();
                };
                _manager.Start();
                // The room id is sent as the connection key.
                _manager.Connect(host, port, roomId);
            }

            /// <summary>
            /// The messages received since the last poll.
            /// </summary>
            public List<NetMessage> Poll()
            {
                // Events, received packets among them, are raised inside PollEvents on the calling
                // thread, so _received fills only here.
                _manager.PollEvents();
                var received = _received.ToList();
                _received.Clear();
                return received;
            }

            public void Send(NetMessage message)
            {
                var writer = new TinyNetWriter();
                // Uses the same framing the receive handler reads: the id byte, then the body.
                // Reliable ordered delivery keeps the requests in the order they were sent.
                writer.Write((byte) message.Id);
                message.Serialize(writer);
                _peer.Send(writer.Data, 0, writer.Length, DeliveryMethod.ReliableOrdered);
            }

            public void Dispose()
            {
                // Stopping the manager closes the connection to the server.
                _manager.Stop();
            }
        }
    }
}
