using System.Net.Http;
using System.Text;
using GameServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens;
using Xunit;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// Helpers of the lobby job tests: the lobby ready for taps, and other players that use the game
    /// server stand-in over HTTP, as their own game would.
    /// </summary>
    public sealed class LobbyPlayer
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly string _restBaseUrl;

        private LobbyPlayer(string restBaseUrl, string token, string characterId)
        {
            _restBaseUrl = restBaseUrl;
            Token = token;
            CharacterId = characterId;
        }

        public string Token { get; }

        public string CharacterId { get; }

        /// <summary>
        /// Waits for the lobby screen and lets it start, so its buttons answer taps.
        /// </summary>
        public static void OpenLobby(GameSession session)
        {
            session.WaitFor<LobbyPresenter>();
            Game.Wait(1);
        }

        /// <summary>
        /// The player of the running game, signed in with its token.
        /// </summary>
        public static LobbyPlayer Me(GameSession session)
        {
            return new LobbyPlayer(session.Server.RestBaseUrl, session.Project.Resolve<IToken>().AccessToken.Value,
                session.Project.Resolve<ILobbyProfileModel>().CharacterId.Value);
        }

        /// <summary>
        /// A new player, registered, signed in and named.
        /// </summary>
        public static LobbyPlayer Register(Server server, string name)
        {
            var registered = new LobbyPlayer(server.RestBaseUrl, null, null).Post("auth/register", new {referralTag = ""});
            var signedIn = new LobbyPlayer(server.RestBaseUrl, null, null).Post("auth/signin",
                new {accountId = (string) registered["accountId"], secret = (string) registered["secret"]});
            var player = new LobbyPlayer(server.RestBaseUrl, (string) signedIn["accessToken"], (string) registered["characterId"]);
            player.Post("character/name", new {name});
            return player;
        }

        public JObject Get(string path)
        {
            return Send(HttpMethod.Get, path, null);
        }

        public JObject Post(string path, object body)
        {
            return Send(HttpMethod.Post, path, body);
        }

        private JObject Send(HttpMethod method, string path, object body)
        {
            var request = new HttpRequestMessage(method, _restBaseUrl + path);
            if (Token != null)
            {
                request.Headers.Add("Authorization", "Bearer " + Token);
            }

            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }

            var response = Http.SendAsync(request).Result;
            var text = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, method + " " + path + ": " + text);
            return JObject.Parse(text);
        }
    }
}
