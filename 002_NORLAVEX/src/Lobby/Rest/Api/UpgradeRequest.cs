/*
 * Request naming, by integer id, the upgrade to apply, sent under the key upgradeId.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class UpgradeRequest : Convertable<UpgradeRequest>
    {
        [JsonProperty("upgradeId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int UpgradeId { get; set; }
    }
}
