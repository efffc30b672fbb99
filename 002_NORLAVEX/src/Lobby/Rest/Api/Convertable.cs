using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Base of the REST DTOs: serialises itself with Newtonsoft, by its [JsonProperty] names.
    /// </summary>
    public abstract class Convertable<T> : IConvertable
    {
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
