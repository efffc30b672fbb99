/*
 * Character as other players see it, used inside CharacterInfo; like CharacterInfoDto, but with
 * the currencies nested in a wallet object.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// A character as other players see it: name, level and wallet.
    /// </summary>
    public sealed class CharacterLight : Convertable<CharacterLight>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Level { get; set; }

        /// <summary>
        /// The JSON key is "wallet" while the property is CharacterWallet; a missing key leaves it
        /// null, and a null wallet is left out on write.
        /// </summary>
        [JsonProperty("wallet", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CharacterWallet CharacterWallet { get; set; }
    }
}
