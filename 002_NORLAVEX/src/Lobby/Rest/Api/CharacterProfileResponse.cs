/*
 * JSON response for the character profile, split into three objects that may each be absent.
 */
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The signed-in player's character, its account dates and its leaderboard entry.
    /// </summary>
    public sealed class CharacterProfileResponse : Convertable<CharacterProfileResponse>
    {
        [JsonProperty("character", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Character Character { get; set; }

        [JsonProperty("meta", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CharacterMetaModel Meta { get; set; }

        /// <summary>
        /// The same model type that LeaderboardProfilePresenter.SetUserProfile displays; left null
        /// when the key is missing.
        /// </summary>
        [JsonProperty("leaderboard", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LeaderboardItemModel Leaderboard { get; set; }
    }
}
