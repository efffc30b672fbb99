using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The name as the server stored it.
    /// </summary>
    public sealed class ChangeNameResponse : Convertable<ChangeNameResponse>
    {
        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
}
