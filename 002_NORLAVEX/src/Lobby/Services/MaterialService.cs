/*
 * Keeps the player's material stock in the lobby profile in step with the server and builds the
 * item models the workshop screens show. Materials are fetched once per authentication. The loaded
 * flag is set when the fetch succeeds and cleared by the PlayerAuthenticatedSignal subscribed in
 * Initialize, so the next GetMaterials call fetches again. Crafting goes through the proxy. On
 * success the design recipe's ingredients are subtracted from the stock, the crafted amount is
 * added, and an ItemTakenSignal fires. The listing methods join profile amounts with design
 * snapshot entries by id. AddToStorage checks the stack limit before adding locally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Screens.Workshop.Materials;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.UI.Domain.Rewards;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public class MaterialService : IInitializable, IDisposable
    {
        #region Injections

        [Inject, UsedImplicitly] private readonly IMaterialProxy _materialProxy;
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfile;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        #endregion
        
        /// <summary>
        /// True after a successful fetch until the next authentication; while true, GetMaterials
        /// skips the request.
        /// </summary>
        bool _isMaterialsLoaded;

        public void Initialize()
        {
            _signalBus.Subscribe<PlayerAuthenticatedSignal>(AuthListener);
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<PlayerAuthenticatedSignal>(AuthListener);
        }

        public void GetMaterials(Action success)
        {
            // When materials are already loaded, the callback runs at once without waiting for a
            // request.
            if (_isMaterialsLoaded)
            {
                success?.Invoke();
                return;
            }
            // On failure the flag stays false and success is never called, so a later call retries
            // the fetch.
            _materialProxy.GetMaterials(materials => OnGetMaterialsSuccess(materials, success), OnGetMaterialsFail);
        }

        public void Combine(int materialId, bool instant, Action success, Action fail)
        {
            // The stock only changes after the server confirms the craft; the instant flag is
            // passed through unchanged.
            _materialProxy.Combine(materialId, instant, material => OnMaterialCombineSuccess(material, success),
                errorCode => OnMaterialCombineFail(errorCode, fail));
        }

        public List<MaterialItemModel> GetStorageMaterials()
        {
            var storageItems = new List<MaterialItemModel>();
            foreach (var userMaterial in _lobbyProfile.Materials)
            {
                // One model per held material. The design entry is null when the snapshot has no
                // material with that id.
                var itemModel = new MaterialItemModel(userMaterial.Amount,
                    _designSnapshot.Materials
                        .FirstOrDefault(model => model.Id == userMaterial.Id));
                storageItems.Add(itemModel);
            }

            return storageItems;
        }

        public List<MaterialItemModel> GetMaterialsReciepts()
        {
            var receipts = new List<MaterialItemModel>();
            // Walks the design materials rather than the stock, so every craftable material
            // appears even when none is held.
            foreach (var material in _designSnapshot.Materials)
            {
                var userMaterial = _lobbyProfile.Materials
                    .FirstOrDefault(m => m.Id == material.Id);

                // itemModel.Amount = 0 - player doesn't have that recipe (for crafting window)
                var itemModel = new MaterialItemModel(userMaterial?.Amount ?? 0,
                    _designSnapshot.Materials
                        .FirstOrDefault(model => model.Id == material.Id));
                receipts.Add(itemModel);
            }

            return receipts;
        }

        /// <summary>
        /// One model per ingredient of a blueprint; see GetRequiredMaterial.
        /// </summary>
        public List<MaterialItemModel> GetRequiredMaterials(List<Ingredient> ingredients)
        {
            return ingredients.Select(i => GetRequiredMaterial(i.MaterialId, i.Amount)).ToList();
        }

        /// <summary>
        /// One model per material a recipe takes; see GetRequiredMaterial.
        /// </summary>
        public List<MaterialItemModel> GetRequiredMaterials(List<MaterialRecipe> recipes)
        {
            return recipes.Select(r => GetRequiredMaterial(r.RequiredMaterialId, r.Amount)).ToList();
        }

        public Material GetReceiptById(int materialId)
        {
            return _designSnapshot.Materials.FirstOrDefault(m => m.Id == materialId);
        }

        public bool IsEnableSlotForCombine(Material material, bool isPremium)
        {
            int countToAdd = isPremium ? material.PremiumCombineAmount : material.GeneralCombineAmount;
            List<Rest.Api.Model.Material> storageMaterialsWithSubReceipts = new List<Rest.Api.Model.Material>();
            storageMaterialsWithSubReceipts.AddRange(_lobbyProfile.Materials.Select(mod => new Rest.Api.Model.Material
            {
                Amount = mod.Amount,
                Id = mod.Id
            }));
            for (int i = 0; i < material.RequiredMaterials.Count; i++)
            {
                var materialData =
                    storageMaterialsWithSubReceipts.FirstOrDefault(mat =>
                        mat.Id == material.RequiredMaterials[i].RequiredMaterialId);
                if (materialData != null)
                {
                    if (materialData.Amount - material.RequiredMaterials[i].Amount <= 0)
                    {
                        storageMaterialsWithSubReceipts.Remove(materialData);
                    }
                    else
                    {
                        materialData.Amount -= material.RequiredMaterials[i].Amount;
                    }
                }
            }
            var checkByRemovingSubReceipts = storageMaterialsWithSubReceipts.FirstOrDefault(m => m.Id == material.Id);
                
            if (checkByRemovingSubReceipts != null)
            {
                checkByRemovingSubReceipts.Amount += countToAdd;
            }
            else
            {
                storageMaterialsWithSubReceipts.Add(new Rest.Api.Model.Material {Amount = countToAdd, Id = material.Id});
            }

            return false;
        }

        public bool HasStorageSpace(int materialId, int requiredAmount)
        {
            var designMaterial = _designSnapshot.Materials
                .Find(m => m.Id == materialId);
            var storageAmount = _lobbyProfile.Materials
                .Find(m => m.Id == materialId)?.Amount ?? 0;

            // Example: 8 held plus 3 more against a stack limit of 10 gives 11 <= 10, which is
            // false. An id absent from the stock counts as 0 held.
            return storageAmount + requiredAmount <= designMaterial.StackLimit;
        }

        public void AddToStorage(int materialId, int amount)
        {
            // A full stack logs an error and leaves the stock unchanged; no signal fires.
            if (!HasStorageSpace(materialId, amount))
            {
                LogService.Error(this, $"no free space in storage for material {materialId}x{amount}");
                return;
            }

            var material = _lobbyProfile.Materials
                .Find(m => m.Id == materialId);
            // The first unit of a material creates a zero entry, so the add below works for both
            // new and existing entries.
            if (material == null)
            {
                material = new Rest.Api.Model.Material {Id = materialId, Amount = 0};
                _lobbyProfile.Materials.Add(material);
            }

            material.Amount += amount;

            var materialEntity = _designSnapshot.Materials
                .FirstOrDefault(materialModel => materialModel.Id == materialId);
            // The Shop signal only fires when the design snapshot knows the material, since the
            // signal needs its asset name.
            if (materialEntity != null)
            {
                _signalBus.Fire(new ItemTakenSignal
                {
                    AssetName = materialEntity.AssetName,
                    Source = "Shop"
                });
            }
        }

        /// <summary>
        /// The amount held against the amount required; a shortfall is marked to be bought at the
        /// material's convert price.
        /// </summary>
        private MaterialItemModel GetRequiredMaterial(int? materialId, int requiredAmount)
        {
            // Example: 2 held against 5 required gives IsBuy true. ConvertPrice is null when the
            // snapshot lacks the material.
            var amount = _lobbyProfile.Materials.FirstOrDefault(m => m.Id == materialId)?.Amount ?? 0;
            var material = _designSnapshot.Materials.FirstOrDefault(m => m.Id == materialId);
            return new MaterialItemModel(amount, material)
            {
                RequiredMaterialAmount = requiredAmount,
                IsBuy = amount < requiredAmount,
                ConvertPrice = material?.ConvertPrice
            };
        }

        private void OnGetMaterialsSuccess(List<Rest.Api.Model.Material> materials, Action success)
        {
            // The server list replaces the whole stock, so any local additions made before the
            // fetch are dropped.
            _lobbyProfile.Materials.Clear();
            _lobbyProfile.Materials.AddRange(materials);
            _isMaterialsLoaded = true;
            success?.Invoke();
        }

        private void OnGetMaterialsFail(IErrorInfo errorInfo)
        {
            LogService.Error(this, LogType.Network, "GetMaterials fail: {0}", errorInfo.HttpStatusCode);
        }

        private void OnMaterialCombineSuccess(Rest.Api.Model.Material material, Action success)
        {
            var designRecipe = _designSnapshot.Materials.Find(m => m.Id == material.Id);
            if (designRecipe != null)
            {
                // Each ingredient is subtracted from the stock, and an entry that would reach zero
                // or less is removed rather than kept at zero. Example: 5 held minus 3 leaves 2,
                // while 3 held minus 3 removes the entry. Ingredients not in stock are skipped.
                foreach (var requiredMaterial in designRecipe.RequiredMaterials)
                {
                    var materialData =
                        _lobbyProfile.Materials.FirstOrDefault(mat =>
                            mat.Id == requiredMaterial.RequiredMaterialId);
                    if (materialData != null)
                    {
                        if (materialData.Amount - requiredMaterial.Amount <= 0)
                        {
                            _lobbyProfile.Materials.Remove(materialData);
                        }
                        else
                        {
                            materialData.Amount -= requiredMaterial.Amount;
                        }
                    }
                }
            }
            else
            {
                // Without a design recipe no ingredients are subtracted, but the crafted material
                // is still added below.
                LogService.Error(this, LogType.Debug, "Cant find combined material in designsnapshot, materialId: {0}",
                    material.Id);
            }

            // The crafted material is merged into an existing entry by adding the amount the
            // server returned. Otherwise the returned object itself is stored as a new entry.
            var checkByRemovingSubReceipts = _lobbyProfile.Materials.FirstOrDefault(mat => mat.Id == material.Id);
                
            if (checkByRemovingSubReceipts != null)
            {
                checkByRemovingSubReceipts.Amount += material.Amount;
            }
            else
            {
                _lobbyProfile.Materials.Add(material);
            }

            if (designRecipe != null)
            {
                // Inside this branch the lookup by the same id finds the recipe entry again, so
                // its asset name is available for the Crafting signal.
                var materialEntity = _designSnapshot.Materials
                    .FirstOrDefault(materialModel => materialModel.Id == material.Id);
                _signalBus.Fire(new ItemTakenSignal
                {
                    AssetName = materialEntity.AssetName,
                    Source = "Crafting"
                });
            }

            success?.Invoke();
        }

        private void OnMaterialCombineFail(IErrorInfo errorInfo, Action fail)
        {
            // The caller's fail callback runs before the error is logged, and the stock is left
            // untouched.
            fail?.Invoke();
            LogService.Error(this, LogType.Network, "Combine fail: {0}", errorInfo.HttpStatusCode);
        }

        private void AuthListener()
        {
            // Forces the next GetMaterials call to fetch, so stock loaded before this
            // authentication is not reused.
            _isMaterialsLoaded = false;
        }
    }
}
