/*
 * Changes the player's name through the lobby popup twice: a blank entry must leave the server's
 * name unchanged, and a real one must reach both the server account and the button's label.
 */
using NORLAVEX.Host;
using NORLAVEX.Lobby.Popups.ChangeName;
using Xunit;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The player's name, changed from the lobby against the game server stand-in.
    /// </summary>
    public class ProfileTests
    {
        [Fact]
        public void TheNameIsChangedAndAnEmptyNameLeavesItAsItWas()
        {
            using (var session = new GameSession())
            {
                var account = LobbySession.Start(session);
                var name = account.Name;
                Game.Click("ChangeNameButton");
                LobbySession.Open<ChangeNamePresenter>(session);
                // The text typed is blank, so OK closes the popup without renaming.
                Game.Execute("type NameInput  ");
                Game.Click("ChangeNamePresenter/OkButton");
                Assert.True(Game.RunUntil(() => GameSession.Find<ChangeNamePresenter>() == null, 5));
                Assert.Equal(name, account.Name);

                Game.Click("ChangeNameButton");
                LobbySession.Open<ChangeNamePresenter>(session);
                Game.Execute("type NameInput Rook");
                Game.Click("ChangeNamePresenter/OkButton");
                // The new name is in place once the screen text shows it in quotes on the button.
                LobbySession.WaitForScreen("ChangeNameButton/Text: \"Rook\"");
                Assert.Equal("Rook", account.Name);
            }
        }
    }
}
