/*
 * Three end-to-end tests drive the running game through GameSession and the Game helpers, checking
 * the client against the session's in-process server. Each test starts a session and opens the
 * lobby, then clicks named controls, types into fields and reads the text dump from Game.Screen.
 * Server state is changed under session.Server.Sync before a Restart, so the restarted client sees
 * it. OpenPinCode and Text are shared helpers: the first walks from the lobby into the pin-code
 * popup, and the second pulls a quoted label value out of the screen dump.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevToDev;
using GameServer;
using Newtonsoft.Json;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Popups;
using NORLAVEX.Lobby.Popups.PromoCode;
using NORLAVEX.Lobby.Popups.RateUs;
using NORLAVEX.Lobby.Screens.Rewards;
using NORLAVEX.Services;
using UnityEngine;
using Xunit;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The player's account beyond one session: a pin code moving it to another device, the rate-us
    /// prompt after a good battle, and the reminders scheduled while the app is away.
    /// </summary>
    public class AccountTests
    {
        [Fact]
        public void APinCodeStartedOnOneAccountMovesItToAnotherDevice()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                // Single also asserts that the first start created exactly one account on the
                // server.
                var first = session.Server.Accounts.All.Single();
                OpenPinCode(session);
                Game.Click("GenerateButton");
                // The generated code is read only once the label shows six characters, so an empty
                // or half-filled label is never taken as the code.
                Assert.True(Game.RunUntil(() => Text("PincodeText").Length == 6, 5));
                var code = Text("PincodeText");

                // Clearing PlayerPrefs before Restart makes the client start like a fresh device,
                // and the count of 2 confirms that it registered a second account.
                PlayerPrefs.DeleteAll();
                session.Restart();
                LobbyPlayer.OpenLobby(session);
                Assert.Equal(2, session.Server.Accounts.All.Count());
                OpenPinCode(session);
                Game.Click("EnterButton");
                // A wrong code must give a validation message in the popup and must not be treated
                // as a lost connection.
                Game.Execute("type InputField 000000");
                Game.Click("UseButton");
                Assert.True(Game.RunUntil(() => Text("ValidationStatusText") == "The pin code is not valid", 5));
                Assert.Null(GameSession.Find<NoInternetPresenter>());
                Game.Execute("type InputField " + code);
                Game.Click("UseButton");
                Assert.True(Game.RunUntil(() => Text("ValidationStatusText") == "Done", 5));
                // A second click on UseButton after "Done" closes the popup, and the lobby is then
                // reopened under the moved account.
                Game.Click("UseButton");
                Assert.True(Game.RunUntil(() => GameSession.Find<PinCodePresenter>() == null, 5));
                LobbyPlayer.OpenLobby(session);
                // The moved device now stores the first account's id and shows that account's
                // name.
                Assert.Equal(first.Id, PlayerPrefs.GetString("AccountId"));
                Assert.Contains("\"" + first.Name + "\"", Game.Screen());
            }
        }

        [Fact]
        public void AfterAGoodBattleTheRateUsPromptSendsTheReview()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                var account = session.Server.Accounts.All.Single();
                // Both changes to the server account are made under its Sync lock: a last battle
                // result of 4 and 2 over six minutes, and a pending reward of 50 soft.
                lock (session.Server.Sync)
                {
                    RoutesMail.SetLastBattleResult(account, 4, 2, TimeSpan.FromMinutes(6));
                    RoutesLobby.AddReward(account, new PendingReward {Reward = new GrantedReward {Soft = 50}});
                }

                // FirstStartDateTime is stored as Unix seconds two days back, so after the restart
                // the install appears two days old.
                PlayerPrefs.SetString("FirstStartDateTime", DateTimeOffset.UtcNow.AddDays(-2).ToUnixTimeSeconds().ToString());
                session.Restart();
                session.WaitFor<BattleRewardPresenter>();
                Game.Wait(1);
                Game.Click("ClaimButton/Button");
                session.WaitFor<RateUsPopup>(10);
                Game.Wait(0.5);
                // Send stays disabled until a star is chosen, so the rating has to be picked
                // before the message is sent.
                Assert.Contains("_sendButton [button, disabled]", Game.Screen());
                Game.Click("Star4");
                Game.Execute("type _messageInputField Great game");
                Game.Click("_sendButton");
                // The review is looked up on the server under Android, and the rating and text
                // must match the star and the message that were typed.
                Assert.True(Game.RunUntil(() => RoutesLink.ReviewOf(account, "Android") != null, 5));
                Assert.Equal(4, RoutesLink.ReviewOf(account, "Android").Rating);
                Assert.Equal("Great game", RoutesLink.ReviewOf(account, "Android").Message);
                Assert.True(Game.RunUntil(() => GameSession.Find<RateUsPopup>() == null, 3));
            }
        }

        [Fact]
        public void AwayFromTheAppTheRemindersAreScheduledAndOnReturnCancelled()
        {
            using (var session = new GameSession())
            {
                session.Start();
                LobbyPlayer.OpenLobby(session);
                Assert.True(PushManager.PushNotificationsEnabled);
                Assert.NotNull(PushManager.PushTokenReceived);
                Assert.True(PushNotificationsService.FinishInitialize);

                var scheduled = Path.Combine(Application.persistentDataPath, "PushNotification.json");
                // On pause the reminders are written to PushNotification.json as ids mapped to
                // times, and ids 1 to 4 are expected. After resume the same file holds an empty
                // map.
                Game.Execute("pause");
                Assert.Equal(new[] {1, 2, 3, 4}, JsonConvert.DeserializeObject<Dictionary<int, DateTime>>(File.ReadAllText(scheduled)).Keys.OrderBy(id => id));
                Game.Execute("resume");
                Assert.Empty(JsonConvert.DeserializeObject<Dictionary<int, DateTime>>(File.ReadAllText(scheduled)));
            }
        }

        private static void OpenPinCode(GameSession session)
        {
            Game.Click("ChangeNameButton");
            Game.Wait(0.5);
            Game.Click("PinCodeButton");
            // The half-second waits give the UI time after each click before the next step reads
            // or clicks it.
            session.WaitFor<PinCodePresenter>();
            Game.Wait(0.5);
        }

        private static string Text(string name)
        {
            // The line looked for holds the name, a colon and an opening quote. The text after the
            // line's first quote is returned with spaces and quotes trimmed, so a line such as
            // PincodeText: "123456" gives 123456. When no such line exists an empty string comes
            // back, so RunUntil conditions stay false instead of throwing.
            var line = Game.Screen().Split('\n').FirstOrDefault(l => l.Contains(name + ": \""));
            return line == null ? string.Empty : line.Substring(line.IndexOf('"')).Trim().Trim('"');
        }
    }
}
