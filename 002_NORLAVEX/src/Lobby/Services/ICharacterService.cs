/*
 * Loads the profile, outfits, perks and upgrades, applies or resets upgrades, and exposes separate
 * character and outfit upgrade model lists.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Profile;

namespace NORLAVEX.Lobby.Services
{
    public interface ICharacterService : IDisposable
    {
        List<IUpgradeModel> Upgrades { get; }
        List<IUpgradeModel> OutfitsUpgrades { get; }

        void GetProfile();
        void GetOutfits(Action onSuccess, Action onFail);
        void GetPerks(Action onSuccess);
        void GetUpgrades(Action onSuccess, Action onFail);
        /// <summary>
        /// Upgrade takes a research cost alongside the id, and neither Upgrade nor ResetUpgrade
        /// takes a fail callback.
        /// </summary>
        void Upgrade(int upgradeId, int researchCost, Action onSuccess);
        void ResetUpgrade(Action onSuccess);
    }
}
