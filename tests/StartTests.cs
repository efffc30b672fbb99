/*
 * Runs the client's start against the server. It covers first registration and a later sign-in
 * with the stored account, a refused sign-in after the server restarts, and an out-of-date
 * version. It also covers the loading of design data and localization, and the lobby's first
 * display. Each test starts a GameSession and waits for a presenter by type. It then checks
 * PlayerPrefs, resolved services or the screen dump against the server's accounts.
 */
using System.Linq;
using System.Net;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.DesignModel;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Popups;
using NORLAVEX.Lobby.Popups.Universal;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.HUD;
using NORLAVEX.Lobby.Signals;
using SmartLocalization;
using UnityEngine;
using Xunit;
using Zenject;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The start, from the Preloader or Loading scene to the lobby, against the game server stand-in.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void NewPlayerIsRegisteredAndARestartSignsInWithTheStoredAccount()
        {
            using (var session = new GameSession())
            {
                // From the Preloader scene the whole start runs, so the lobby is given up to 30
                // seconds. The account created is stored by id in PlayerPrefs, and its token is
                // held by IToken.
                session.Start("Preloader");
                session.WaitFor<LobbyPresenter>(30);
                var account = session.Server.Accounts.All.Single();
                Assert.Equal(account.Id, PlayerPrefs.GetString("AccountId"));
                Assert.Equal(account.Token, session.Project.Resolve<IToken>().AccessToken.Value);

                // The restart signs in with the stored id, and the server still holds one account
                // with the same id and token.
                session.Restart();
                session.WaitFor<LobbyPresenter>();
                Assert.Equal(account.Id, session.Server.Accounts.All.Single().Id);
                Assert.Equal(account.Token, session.Project.Resolve<IToken>().AccessToken.Value);
            }
        }

        [Fact]
        public void ARefusedSignInExpiresTheSessionAndTheNextStartRegistersAgain()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.WaitFor<LobbyPresenter>();
                var oldAccount = PlayerPrefs.GetString("AccountId");

                // After the server restarts, the stored account's sign-in is refused, the stored
                // id is cleared and the session-expired screen shows.
                session.RestartServer();
                session.Restart();
                session.WaitFor<SessionExpiredPresenter>();
                Assert.Equal(string.Empty, PlayerPrefs.GetString("AccountId"));

                // Relogin registers again, so the stored id changes and the server holds only the
                // new account.
                Game.Click("SessionExpiredPresenter/ReloginButton");
                session.WaitFor<LobbyPresenter>();
                Assert.NotEqual(oldAccount, PlayerPrefs.GetString("AccountId"));
                Assert.Single(session.Server.Accounts.All);
            }
        }

        [Fact]
        public void AnOutOfDateVersionOpensTheUpdatePopup()
        {
            // GameSession is given the version 2.0.0. The update popup shows its new-version part
            // and not its maintenance part, and the lobby never opens.
            using (var session = new GameSession("2.0.0"))
            {
                session.Start();
                var popup = session.WaitFor<UniversalPopup>();
                Assert.True(popup.transform.Find("NewVersionContainer").gameObject.activeSelf);
                Assert.False(popup.transform.Find("MaintenanceContainer").gameObject.activeSelf);
                // A required update can't be closed into the game.
                Assert.False(popup.transform.Find("CloseButton").gameObject.activeSelf);
                Assert.Null(GameSession.Find<LobbyPresenter>());
            }
        }

        [Fact]
        public void DesignDataAndLocalizationAreDownloadedThenLoadedFromTheCache()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.WaitFor<LobbyPresenter>();
                var design = session.Project.Resolve<IDesignSnapshot>();
                Assert.True(design.Weapons.Count > 1);
                var influences = design.OutfitLevels.SelectMany(level => level.UpgradeInfluences).ToList();
                Assert.NotEmpty(influences);
                // Each upgrade influence must point at the very Upgrade object with its id in the
                // snapshot, and each upgrade level must appear in its own upgrade's list.
                Assert.All(influences, influence => Assert.Same(design.Upgrades.Single(u => u.Id == influence.UpgradeId), influence.Upgrade));
                Assert.All(design.UpgradeLevels, level => Assert.Contains(level, level.Upgrade.Levels));
                // The header lookup checks that the loaded localization returns this English text
                // for a known key.
                Assert.Equal("Connection lost", LanguageManager.Instance.GetTextValue("NoInternetPopup.Disconnect.Header"));
                Assert.NotNull(LanguageManager.Instance.GetTextValue("Weapon.axe.Name"));

                // After a restart, design data and localization are present again.
                session.Restart();
                session.WaitFor<LobbyPresenter>();
                Assert.True(session.Project.Resolve<IDesignSnapshot>().Weapons.Count > 1);
                Assert.NotNull(LanguageManager.Instance.GetTextValue("Weapon.axe.Name"));
            }
        }

        [Fact]
        public void TheLobbyScreenAndHudShowThePlayersNameAndWallet()
        {
            using (var session = new GameSession())
            {
                session.Start();
                session.WaitFor<LobbyPresenter>();
                session.WaitFor<LobbyHudPresenter>();
                // The HUD fills in after its presenter appears, so two seconds pass before the
                // name and both balances are looked for as quoted texts.
                Game.Wait(2);
                var account = session.Server.Accounts.All.Single();
                var screen = Game.Screen();
                Assert.Contains("\"" + account.Name + "\"", screen);
                Assert.Contains("\"" + account.Wallet.Soft + "\"", screen);
                Assert.Contains("\"" + account.Wallet.Hard + "\"", screen);
            }
        }
    }
}
