/*
 * Soft and hard currency amounts nested under "wallet" in CharacterLight; Character carries the
 * same two values as flat fields.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// A character's soft and hard currency.
    /// </summary>
    public sealed class CharacterWallet : Convertable<CharacterWallet>
    {
        /// <summary>
        /// Missing keys read as 0.
        /// </summary>
        [JsonProperty("soft", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Soft { get; set; }

        [JsonProperty("hard", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Hard { get; set; }
    }
}
