/*
 * Reply to an upgrade reset, giving the upgrade points as an int that reads 0 when absent.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class ResetUpgradeResponce : Convertable<ResetUpgradeResponce>
    {
        [JsonProperty("upgradePoints", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int UpgradePoints { get; set; }
    }
}
