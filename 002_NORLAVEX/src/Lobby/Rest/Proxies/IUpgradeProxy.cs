/*
 * Lists character upgrades, applies one upgrade by id, and resets upgrades.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IUpgradeProxy : IProxy
    {
        void GetUpgrades(Action<List<CharacterUpgrade>> success, Action<IErrorInfo> fail);
        void Upgrade(int upgradeId, Action success, Action<IErrorInfo> fail);
        /// <summary>
        /// ResetUpgrade passes a single int to its success callback rather than a response object.
        /// </summary>
        void ResetUpgrade(Action<int> success, Action<IErrorInfo> fail);
    }
}
