/*
 * Each public call asks a proxy and, on success, writes the reply into the profile model (and the
 * wallet for currencies) and then calls onSuccess. Upgrade state is kept in two layers. The first
 * is the server's CharacterUpgrade list in the profile model. The second is the Upgrades and
 * OutfitsUpgrades lists, which BuildUpgrades rebuilds from the design snapshot after every change
 * to that server list, so the snapshot must be created before an upgrade call succeeds. Profile,
 * perk, upgrade and reset failures are only logged, while GetOutfits and GetUpgrades call onFail
 * without logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    /// <summary>
    /// Loads the character's profile, perks, outfits and upgrades into the profile and wallet models,
    /// and researches upgrades. Upgrades holds every design upgrade at the character's level (0 when
    /// not researched); OutfitsUpgrades the ones raised only by outfits (not manual).
    /// </summary>
    public sealed class CharacterService : ICharacterService
    {
        [Inject, UsedImplicitly] private ICharacterProxy _characterProxy;
        [Inject, UsedImplicitly] private IOutfitProxy _outfitProxy;
        [Inject, UsedImplicitly] private IUpgradeProxy _upgradeProxy;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private ILobbyMetaModel _lobbyMetaModel;
        [Inject, UsedImplicitly] private IWalletModel _walletModel;
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        /// <summary>
        /// Each rebuild replaces these models with new ones, so a model held from an earlier
        /// rebuild shows the levels of that time.
        /// </summary>
        public List<IUpgradeModel> Upgrades { get; } = new List<IUpgradeModel>();

        public List<IUpgradeModel> OutfitsUpgrades { get; } = new List<IUpgradeModel>();

        public void GetProfile()
        {
            _characterProxy.GetProfile(OnGetProfileSuccess, errorInfo =>
            {
                // No failure callback exists here, so the caller is not told that loading the
                // profile failed.
                LogService.Error(this, LogType.Network, "Get profile fail: {0}", errorInfo.HttpStatusCode);
            });
        }

        public void GetOutfits(Action onSuccess, Action onFail)
        {
            _outfitProxy.GetOutfits(outfits =>
            {
                // The list is cleared first so that it holds exactly the server's reply; a null
                // reply leaves it empty.
                _lobbyProfileModel.Outfits.Clear();
                foreach (var outfit in outfits ?? new List<CharacterOutfit>())
                {
                    _lobbyProfileModel.Outfits.Add(new OutfitModel(outfit.Id, outfit.Level, outfit.SetId, outfit.Dressed));
                }

                onSuccess?.Invoke();
            }, errorInfo => onFail?.Invoke());
        }

        public void GetPerks(Action onSuccess)
        {
            _characterProxy.GetPerks(perks =>
            {
                _lobbyProfileModel.Perks.Clear();
                foreach (var perk in perks ?? new List<CharacterPerk>())
                {
                    _lobbyProfileModel.Perks.Add(new PerkModel(perk.Id, perk.Level));
                }

                onSuccess?.Invoke();
            }, errorInfo =>
            {
                LogService.Error(this, LogType.Network, "Get perks fail: {0}", errorInfo.HttpStatusCode);
            });
        }

        public void GetUpgrades(Action onSuccess, Action onFail)
        {
            _upgradeProxy.GetUpgrades(upgrades =>
            {
                _lobbyProfileModel.Upgrades.Clear();
                foreach (var upgrade in upgrades ?? new List<CharacterUpgrade>())
                {
                    // The received objects are stored as they are, and Upgrade later raises the
                    // Level on these same entries.
                    _lobbyProfileModel.Upgrades.Add(upgrade);
                }

                BuildUpgrades();
                onSuccess?.Invoke();
            }, errorInfo => onFail?.Invoke());
        }

        /// <summary>
        /// On success the level is raised by one, the research cost taken off the upgrade points, and
        /// UpgradeCompleteSignal fired.
        /// </summary>
        public void Upgrade(int upgradeId, int researchCost, Action onSuccess)
        {
            _upgradeProxy.Upgrade(upgradeId, () =>
            {
                var upgrade = _lobbyProfileModel.Upgrades.FirstOrDefault(u => u.Id == upgradeId);
                // No entry means this is the first research, so the upgrade starts at level 1; an
                // entry at level 2 goes to 3. For example, a cost of 5 from 12 points leaves 7.
                if (upgrade == null)
                {
                    _lobbyProfileModel.Upgrades.Add(new CharacterUpgrade {Id = upgradeId, Level = 1});
                }
                else
                {
                    upgrade.Level += 1;
                }

                // The cost the caller passed is subtracted as given.
                _lobbyProfileModel.UpgradePoints.Value -= researchCost;
                BuildUpgrades();
                // The signal fires after BuildUpgrades, so listeners already read the new levels.
                _signalBus.Fire(new UpgradeCompleteSignal {UpgradeId = upgradeId});
                onSuccess?.Invoke();
            }, errorInfo =>
            {
                LogService.Error(this, LogType.Network, "Upgrade {0} fail: {1}", upgradeId, errorInfo.HttpStatusCode);
            });
        }

        public void ResetUpgrade(Action onSuccess)
        {
            _upgradeProxy.ResetUpgrade(upgradePoints =>
            {
                // The server returns the points left after the reset; clearing the owned list
                // makes every upgrade rebuild at level 0.
                _lobbyProfileModel.UpgradePoints.Value = upgradePoints;
                _lobbyProfileModel.Upgrades.Clear();
                BuildUpgrades();
                onSuccess?.Invoke();
            }, errorInfo =>
            {
                LogService.Error(this, LogType.Network, "Reset upgrades fail: {0}", errorInfo.HttpStatusCode);
            });
        }

        public void Dispose()
        {
            // Only the built lists are cleared; the profile model keeps its data.
            Upgrades.Clear();
            OutfitsUpgrades.Clear();
        }

        private void OnGetProfileSuccess(CharacterProfileResponse response)
        {
            // A missing character gives a default Character, so every field below gets that
            // object's default values.
            var character = response.Character ?? new Character();
            _lobbyProfileModel.Name.Value = character.Name;
            _lobbyProfileModel.Tag.Value = character.Tag;
            _lobbyProfileModel.Level.Value = character.Level;
            _lobbyProfileModel.Xp.Value = character.Xp;
            _lobbyProfileModel.UpgradePoints.Value = character.UpgradePoints;
            _lobbyProfileModel.SkinId.Value = character.SkinId;
            _lobbyProfileModel.Tokens.Value = character.Tokens;
            _lobbyProfileModel.TutorialCompleted = character.TutorialCompleted;
            _walletModel.Soft.Value = character.Soft;
            _walletModel.Hard.Value = character.Hard;

            // Without Meta, the meta model keeps whatever values it already had.
            if (response.Meta != null)
            {
                _lobbyMetaModel.RegistrationDate = response.Meta.RegistrationDate;
                _lobbyMetaModel.LastLoginDate = response.Meta.PrevLoginTime;
                _lobbyMetaModel.LastLoginPrevDate = response.Meta.BeforePrevLoginTime;
                _lobbyMetaModel.LastLocalIp = response.Meta.PrevLoginIp;
            }

            // With no leaderboard entry in the reply, one is built from the profile's stored
            // character id and the name and level just received.
            _lobbyProfileModel.LeaderboardItemModel = response.Leaderboard ?? new LeaderboardItemModel
            {
                СharacterId = _lobbyProfileModel.CharacterId.Value,
                Name = character.Name,
                Level = character.Level
            };

            // This fires last, after every profile and wallet field has been set.
            _signalBus.Fire<LobbyProfileLoadedSignal>();
        }

        private void BuildUpgrades()
        {
            Upgrades.Clear();
            OutfitsUpgrades.Clear();
            foreach (var upgrade in _designSnapshot.Upgrades)
            {
                // When an id appears more than once, the first entry's level is used; a design
                // upgrade with no owned entry gets level 0.
                var owned = _lobbyProfileModel.Upgrades.FirstOrDefault(u => u.Id == upgrade.Id);
                var model = new UpgradeModel(upgrade, owned == null ? 0 : owned.Level);
                Upgrades.Add(model);
                // Upgrades that are not manual share one model instance between both lists.
                if (!upgrade.ManualUpgrade)
                {
                    OutfitsUpgrades.Add(model);
                }
            }
        }
    }
}
