/*
 * Exercises the lobby's leaderboard, friends, squad and Facebook paths against other accounts
 * registered on the same server. Extra players are made with LobbyPlayer.Register and act through
 * the server's REST routes. The client is driven by clicks and checked through the screen dump.
 * Account fields are set on the server under its Sync lock. Where the client picks up a change
 * only later, the waits are longer, and the asserts read both the client's view and the server's
 * answers.
 */
using System;
using System.Linq;
using Facebook.Unity;
using GameServer;
using Newtonsoft.Json.Linq;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Friends;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Popups.Friends;
using NORLAVEX.Lobby.Popups.Profile;
using NORLAVEX.Lobby.Popups.Squad;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.Leaderboard;
using NORLAVEX.Lobby.Services;
using Xunit;
using Object = UnityEngine.Object;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The lobby's social jobs against other players of the server stand-in: the leaderboard and a
    /// player's profile, friends, the squad, and the Facebook login that the stand-in never gives.
    /// </summary>
    public class SocialTests
    {
        [Fact]
        public void TheLeaderboardRanksPlayersAndARowOpensThatPlayersProfileAndStats()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                var me = session.Server.Accounts.All.Single();
                // The Account helper maps each registered player to its server account, so ratings
                // and stats can be set on it.
                var rival = Account(session.Server, LobbyPlayer.Register(session.Server, "Rival"));
                var viper = Account(session.Server, LobbyPlayer.Register(session.Server, "Viper"));
                var cobra = Account(session.Server, LobbyPlayer.Register(session.Server, "Cobra"));
                // With the player given one battle, three accounts have battles on record, so the
                // list's count is 3.
                lock (session.Server.Sync)
                {
                    rival.Rating = 1500;
                    rival.Level = 7;
                    var stats = RoutesSocial.StatsOf(rival);
                    stats.TotalBattles = 12;
                    stats.TotalWins = 3;
                    stats.TotalKills = 30;
                    stats.MaxKills = 6;
                    RoutesSocial.StatsOf(me).TotalBattles = 1;
                    viper.Rating = 900;
                    RoutesSocial.StatsOf(viper).TotalBattles = 2;
                    // Rated above the player but with no battle: left out.
                    cobra.Rating = 1200;
                }

                Game.Click("LeaderboardButton");
                session.WaitFor<LeaderboardPresenter>();
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("Count: \"3\""), 5));
                var screen = Game.Screen();
                Assert.Contains("LeaderboardList/LeaderboardItem/_name: \"Viper\"", screen);
                Assert.DoesNotContain("\"Cobra\"", screen);
                // These averages are the rival's: 30 kills over 12 battles is 2.5, and 3 wins over
                // 12 is 25%.
                Assert.Contains("LeaderboardList/LeaderboardItem/_killsAverage: \"2.5\"", screen);
                Assert.Contains("LeaderboardList/LeaderboardItem/_winAverage: \"25%\"", screen);
                // The row outside the list is the player's own. It shows position 2, and 0%
                // because the player has no wins.
                Assert.Contains("Leaderboard/LeaderboardItem/_position: \"2\"", screen);
                Assert.Contains("Leaderboard/LeaderboardItem/_winAverage: \"0%\"", screen);

                // Several rows share the same path, so the row is picked by its data and the one
                // named Rival is clicked to open its profile.
                Game.Click(Object.FindObjectsOfType<LeaderboardItem>().First(row => row.Data?.Name == "Rival").gameObject);
                session.WaitFor<LeaderboardProfilePresenter>();
                // The profile fills in after its presenter appears, so the test waits for its name
                // text. Rank 1 matches the highest rating, 1500.
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("LeaderboardProfilePresenter\n  _name: \"Rival\""), 3));
                screen = Game.Screen();
                foreach (var text in new[] {"_name: \"Rival\"", "_level: \"7\"", "_rank: \"1\"", "_totalBattles: \"12\"", "_totalKills: \"30\"", "_maxKills: \"6\""})
                {
                    Assert.True(screen.Contains(text), screen);
                }
            }
        }

        [Fact]
        public void FriendsAreFoundInvitedAcceptedRejectedCancelledAndRemoved()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                var rival = LobbyPlayer.Register(session.Server, "Rival");
                var cobra = LobbyPlayer.Register(session.Server, "Cobra");
                var me = LobbyPlayer.Me(session);
                // The popup is opened directly through ViewFacade, and both registered players
                // show in it before any invite.
                session.Scene.Resolve<ViewFacade>().OpenPopup<FriendsPopup>();
                session.WaitFor<FriendsPopup>();
                Assert.True(Game.RunUntil(() => Game.Screen().Contains("Name: \"Rival\"") && Game.Screen().Contains("Name: \"Cobra\""), 5));

                // The invite is posted through the other player's REST route, and the accept
                // button can take a while to appear, hence the ten-second wait.
                rival.Post("social/friend/invite", new {characterId = me.CharacterId});
                Assert.True(Game.RunUntil(() => Game.Find("AcceptButton") != null, 10));
                Game.Click("AcceptButton");
                Assert.True(Game.RunUntil(() => Game.Find("RemoveButton") != null, 5));
                // After the accept, the client shows Rival as InLobby, and the server's list for
                // Rival shows the player as Online.
                Assert.Contains("Status: \"InLobby\"", Game.Screen());
                Assert.Equal("Online", (string) rival.Get("social/friend/all")["friends"].Single()["status"]);
                lock (session.Server.Sync)
                {
                    // With Rival's last call set a minute back, the next friend list request, made
                    // here directly on the service, must report Rival as Offline.
                    Account(session.Server, rival).LastCallTime = DateTime.UtcNow.AddMinutes(-1);
                }

                session.Scene.Resolve<IFriendService>().GetFriendList();
                Assert.True(Game.RunUntil(() => session.Scene.Resolve<IFriendList>().Friends.Single().Status.Value == Friend.OnlineStatus.Offline, 5),
                    "a friend who stopped calling still shows online");

                // A two-letter search shows no Cobra after half a second, while three letters find
                // Cobra and offer the InviteButton.
                Game.Execute("type SearchInputField Co");
                Game.Click("SearchButton");
                Game.Wait(0.5);
                Assert.DoesNotContain("\"Cobra\"", Game.Screen());
                Game.Execute("type SearchInputField Cob");
                Game.Click("SearchButton");
                Assert.True(Game.RunUntil(() => Game.Find("InviteButton") != null, 5));
                // The invite sent shows as a single invite on Cobra's side, and cancelling removes
                // it there too.
                Game.Click("InviteButton");
                Assert.True(Game.RunUntil(() => Game.Find("CancelButton") != null, 5));
                Assert.Single(cobra.Get("social/friend/invites/status")["invites"]);
                Game.Click("CancelButton");
                Assert.True(Game.RunUntil(() => Game.Find("CancelButton") == null, 5));
                Assert.Empty(cobra.Get("social/friend/invites/status")["invites"]);

                // Rejecting an incoming invite leaves Cobra with no pending invite and no friend.
                cobra.Post("social/friend/invite", new {characterId = me.CharacterId});
                Assert.True(Game.RunUntil(() => Game.Find("RejectButton") != null, 10));
                Game.Click("RejectButton");
                Assert.True(Game.RunUntil(() => Game.Find("RejectButton") == null, 5));
                Assert.Empty(cobra.Get("social/friend/invites/status")["invites"]);
                Assert.Empty(cobra.Get("social/friend/all")["friends"]);

                // The only RemoveButton left is Rival's, and removing clears Rival's friend list
                // on the server.
                Game.Click("RemoveButton");
                Assert.True(Game.RunUntil(() => Game.Find("RemoveButton") == null, 5));
                Assert.Empty(rival.Get("social/friend/all")["friends"]);
            }
        }

        [Fact]
        public void ASquadOpensAfterItsBattlesAndIsCreatedJoinedReadiedAndLeft()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                var me = LobbyPlayer.Me(session);
                // A new account shows the squad lock, and clicking the button opens nothing and
                // creates no team on the server.
                Assert.NotNull(Game.Find("GameModeSwitcher/SquadButton/Lock"));
                Game.Click("GameModeSwitcher/SquadButton");
                Game.Wait(0.5);
                Assert.Null(Game.Find("LobbySquadPresenter"));
                // A missing team key and a JSON null team both come out as Null here.
                Assert.Equal(JTokenType.Null, (me.Get("team/status")["team"] ?? JValue.CreateNull()).Type);

                lock (session.Server.Sync)
                {
                    // Three battles are set on the server, and a friend is added below before the
                    // restart. Afterwards the lock is gone and opening the squad creates a team.
                    RoutesSocial.StatsOf(session.Server.Accounts.All.Single()).TotalBattles = 3;
                }

                var rival = LobbyPlayer.Register(session.Server, "Rival");
                rival.Post("social/friend/invite", new {characterId = me.CharacterId});
                // The friendship is made through REST on both sides: Rival invites, and the player
                // accepts the one pending invite by its id.
                me.Post("social/friend/invite/accept", new {inviteId = (string) me.Get("social/friend/invites/status")["invites"].Single()["id"]});
                session.Restart();
                LobbyPlayer.OpenLobby(session);
                me = LobbyPlayer.Me(session);
                Assert.Null(Game.Find("GameModeSwitcher/SquadButton/Lock"));
                Game.Click("GameModeSwitcher/SquadButton");
                Assert.True(Game.RunUntil(() => Game.Find("LobbySquadPresenter") != null, 3));
                Assert.True(Game.RunUntil(() => me.Get("team/status")["team"] != null, 5));

                Game.Click("LobbySquadPresenter/InviteButton");
                session.WaitFor<FriendsPopup>();
                Assert.True(Game.RunUntil(() => Game.Find("FriendItem/SquadButton") != null, 5));
                Game.Click("FriendItem/SquadButton");
                // The squad invite is checked on Rival's side through REST and accepted there by
                // its id.
                Assert.True(Game.RunUntil(() => rival.Get("team/invites/their")["invites"].Any(), 5));
                rival.Post("team/invite/accept", new {inviteId = (string) rival.Get("team/invites/their")["invites"].Single()["id"]});
                Game.Click("FriendsPopup/_closeButton");

                Game.Click("LobbySquadPresenter/ReadyButton");
                // The player's line reads Ready and Rival's reads None, so only the player has
                // readied, and the team holds two teammates.
                Assert.True(Game.RunUntil(() => Game.Screen().Contains(" Ready\nRival None\""), 5));
                Assert.Equal(2, me.Get("team/status")["team"]["teammates"].Count());
                Game.Click("LobbySquadPresenter/LeaveButton");
                // Leaving drops the player's team, while Rival stays in it as its leader.
                Assert.True(Game.RunUntil(() => me.Get("team/status")["team"] == null, 5));
                Assert.Equal(rival.CharacterId, (string) rival.Get("team/status")["team"]["leaderId"]);

                // An invite received is polled for and opens its popup, whose accept joins the team.
                rival.Post("team/invite", new {characterId = me.CharacterId});
                // The invitation popup can take a while to appear, hence the eight-second wait.
                // The half-second pause lets its text fill in.
                session.WaitFor<SquadBattleInvitation>(8);
                Game.Wait(0.5);
                Assert.Contains("Description: \"Rival invites you to a squad\"", Game.Screen());
                Game.Click("SquadBattleInvitation/Accept");
                Assert.True(Game.RunUntil(() => me.Get("team/status")["team"] != null, 5));
                Assert.Equal(rival.CharacterId, (string) me.Get("team/status")["team"]["leaderId"]);
            }
        }

        [Fact]
        public void WithNoFacebookLoginTheAccountStaysUnlinked()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                // The Facebook SDK is initialized, yet the suggested-friends request calls its
                // failure callback within a second of the login.
                Assert.True(FB.IsInitialized);
                session.Scene.Resolve<IFacebookService>().Login();
                var failed = false;
                session.Scene.Resolve<IFriendService>().GetSuggestedFacebookFriends(friends => { }, () => failed = true);
                Game.Wait(1);
                Assert.True(failed);
                // Null and empty both count as no Facebook id on the client, while the server's
                // account must hold null.
                Assert.Equal(string.Empty, session.Project.Resolve<ILobbyProfileModel>().FacebookId.Value ?? string.Empty);
                Assert.Null(session.Server.Accounts.All.Single().FacebookId);
            }
        }

        private static GameServer.Account Account(Server server, LobbyPlayer player)
        {
            // Single throws if no account, or more than one, has the player's character id.
            return server.Accounts.All.Single(a => a.CharacterId == player.CharacterId);
        }
    }
}
