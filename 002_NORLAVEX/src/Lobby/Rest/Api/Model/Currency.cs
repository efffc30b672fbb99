/*
 * Currency kinds; Newtonsoft's StringEnumConverter uses the EnumMember values, so they serialize
 * as the strings soft and hard.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Currency
    {
        [EnumMember(Value = "soft")] Soft,
        [EnumMember(Value = "hard")] Hard
    }
}
