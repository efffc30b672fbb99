/*
 * Routes material combining and outfit crafting to their services and settles the cost on the
 * client. When a combine or craft start succeeds, the wallet is charged the item's MaterialsPrice
 * and then the caller's callback runs. The failure handlers are empty, so on failure the caller
 * hears nothing. Force completion only forwards success.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Profile;
using Zenject;

namespace NORLAVEX.Lobby.Services.Stores
{
    public sealed class StoreService : IStoreService
    {
        [Inject]
        [UsedImplicitly]
        private IWalletModel _walletModel;

        [Inject]
        [UsedImplicitly]
        private MaterialService _materialService;

        [Inject]
        [UsedImplicitly]
        private ICraftService _craftService;

        #region Implementation of IStoreService

        public void CombineMaterial(MaterialMarketItem marketItem, Action success)
        {
            _materialService.Combine(marketItem.Id, marketItem.Instant, () => OnCombineSuccess(marketItem, success), OnCombineFail);
        }

        public void BeginCraft(BlueprintMarketItem marketItem, Action success)
        {
            // Buy craft is checked before instant craft, so an item with both flags set goes
            // through BuyCraft; with neither flag set, the timed Begin is used.
            if (marketItem.IsBuyCraft)
            {
                _craftService.BuyCraft(marketItem.Id, () => OnBeginCraftSuccess(marketItem, success), OnBeginCraftFail);
                return;
            }

            if (marketItem.IsInstantCraft)
            {
                _craftService.InstantCraft(marketItem.Id, () => OnBeginCraftSuccess(marketItem, success), OnBeginCraftFail);
                return;
            }
            
            _craftService.Begin(marketItem.Id, () => OnBeginCraftSuccess(marketItem, success), OnBeginCraftFail);
        }

        public void ForceComplete(int? outfitLevelId, Design.Model.Complex.Price price, Action success)
        {
            _craftService.ForceComplete(outfitLevelId, () => OnForceCompleteSuccess(success), OnForceCompleteFail);
        }

        #endregion

        private void OnCombineSuccess(MaterialMarketItem marketItem, Action success)
        {
            // Charging happens only after the server reports success, so a failed combine leaves
            // the wallet untouched.
            _walletModel.Charge(marketItem.MaterialsPrice);
            success.Invoke();
        }

        private void OnCombineFail()
        {
        }

        private void OnBeginCraftSuccess(BlueprintMarketItem marketItem, Action success)
        {
            _walletModel.Charge(marketItem.MaterialsPrice);
            success.Invoke();
        }

        private void OnBeginCraftFail()
        {
        }
        
        /// <summary>
        /// Nothing is charged here, unlike combine and craft start.
        /// </summary>
        private void OnForceCompleteSuccess(Action success)
        {
            success.Invoke();
        }

        private void OnForceCompleteFail()
        {
        }
    }
}
