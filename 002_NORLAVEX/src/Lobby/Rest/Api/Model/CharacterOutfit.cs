using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// An owned outfit (design id) at its level; SetId is its outfit set, -1 when none.
    /// </summary>
    public sealed class CharacterOutfit : Convertable<CharacterOutfit>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }

        [JsonProperty("level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Level { get; set; }

        [JsonProperty("setId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int SetId { get; set; }

        [JsonProperty("dressed", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool Dressed { get; set; }
    }
}
