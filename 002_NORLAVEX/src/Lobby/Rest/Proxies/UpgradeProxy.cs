using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    /// <summary>
    /// Reads the character's upgrades, researches the next level of one, and (debug) resets them all,
    /// which gives back the spent upgrade points.
    /// </summary>
    public sealed class UpgradeProxy : Proxy, IUpgradeProxy
    {
        protected override string RootPath => "upgrade";

        public void GetUpgrades(Action<List<CharacterUpgrade>> success, Action<IErrorInfo> fail)
        {
            GetRequest<UpgradesResponse>("upgrades", string.Empty, response =>
            {
                success?.Invoke(response.Upgrades);
            }, fail);
        }

        public void Upgrade(int upgradeId, Action success, Action<IErrorInfo> fail)
        {
            var request = new UpgradeRequest {UpgradeId = upgradeId};
            PostWaitableRequest("upgrade", request.ToJson(), success, fail);
        }

        /// <summary>
        /// Success gives the upgrade points the character holds after the reset.
        /// </summary>
        public void ResetUpgrade(Action<int> success, Action<IErrorInfo> fail)
        {
            PostWaitableRequest<ResetUpgradeResponce>("reset", string.Empty, response =>
            {
                success?.Invoke(response.UpgradePoints);
            }, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
