/*
 * Creates the on-screen view for a reward item by mapping the reward's type to a creator method.
 * Each creator clones a prefab from "Prefabs/Items/" under the supplied parent through the Zenject
 * container, so the view's components receive injection, and returns it as an IRewardItemView.
 * Nine reward types are registered; adding another needs both a prefab and an entry in the table.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.UI.Screens.Rewards;
using NORLAVEX.UI.Screens.Rewards.Items;
using NORLAVEX.UI.Domain.Rewards;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Factory
{
    public sealed class RewardFactory : IRewardFactory
    {
        [Inject] private readonly DiContainer _container;
        
        /// <summary>
        /// Keyed by the exact reward view-model type; each value takes the parent transform.
        /// </summary>
        private readonly Dictionary<Type, Func<Transform, IRewardItemView>> _rewardViewMapping;
        
        public RewardFactory()
        {
            // The delegates bound here read the injected _container only when invoked, after
            // Zenject has filled the field.
            _rewardViewMapping = new Dictionary<Type, Func<Transform, IRewardItemView>>
            {
                {typeof(XpRewardItem), GetXpRewardView},
                {typeof(SoftCurrencyRewardItem), GetSoftCurrencyRewardView},
                {typeof(HardCurrencyRewardItem), GetHardCurrencyRewardView},
                {typeof(TokensRewardItem), GetTokensRewardView},
                {typeof(MaterialRewardItem), GetMaterialRewardView },
                {typeof(BlueprintRewardItem), GetBlueprintRewardView },
                {typeof(OutfitRewardItem), GetOutfitRewardView},
                {typeof(BoosterRewardItem), GetBoosterRewardView},
                {typeof(UpgradePointsRewardItem),GetUpgradePointRewardItem }
            };
        }
        
        /// <summary>
        /// viewModelType is the reward item's type, e.g. typeof(MaterialRewardItem) yields a
        /// MaterialRewardItemView under target.
        /// </summary>
        public IRewardItemView CreateRewardItemView(Type viewModelType, Transform target)
        {
            // An unregistered or derived type is not matched, and the dictionary indexer throws
            // KeyNotFoundException.
            return _rewardViewMapping[viewModelType].Invoke(target);
        }

        #region Create

        private IRewardItemView GetXpRewardView(Transform parenTransform)
        {
            // The view type and prefab name pair up, e.g. XpRewardItemView loads
            // "Prefabs/Items/XpRewardItem".
            return _container.InstantiatePrefabResourceForComponent<XpRewardItemView>("Prefabs/Items/XpRewardItem", parenTransform);
        }
        
        private IRewardItemView GetSoftCurrencyRewardView(Transform parenTransform)
        {
            return _container.InstantiatePrefabResourceForComponent<SoftRewardItemView>("Prefabs/Items/SoftRewardItem", parenTransform);
        }
        
        private IRewardItemView GetHardCurrencyRewardView(Transform parenTransform)
        {
            return _container.InstantiatePrefabResourceForComponent<HardRewardItemView>("Prefabs/Items/HardRewardItem", parenTransform);

        }
        
        private IRewardItemView GetTokensRewardView(Transform parenTransform)
        {
            return _container.InstantiatePrefabResourceForComponent<TokensRewardItemView>("Prefabs/Items/TokensRewardItem", parenTransform);
        }

        private IRewardItemView GetMaterialRewardView(Transform parenTransform)
        {
            return _container.InstantiatePrefabResourceForComponent<MaterialRewardItemView>("Prefabs/Items/MaterialRewardItem", parenTransform);
        }

        private IRewardItemView GetBlueprintRewardView(Transform parenTransform)
        {
            return _container.InstantiatePrefabResourceForComponent<BlueprintRewardItemView>("Prefabs/Items/BlueprintRewardItem", parenTransform);
        }

        private IRewardItemView GetOutfitRewardView (Transform parenTransform)
        {
            return _container.InstantiatePrefabResourceForComponent<OutfitRewardItemView>("Prefabs/Items/OutfitRewardItem", parenTransform);
        }

        private IRewardItemView GetBoosterRewardView(Transform parenTransform)
        {
            return _container.InstantiatePrefabResourceForComponent<BoosterRewardItemView>("Prefabs/Items/BoosterRewardItem", parenTransform);
        }

        private IRewardItemView GetUpgradePointRewardItem(Transform parenTransform)
        {
            return _container.InstantiatePrefabResourceForComponent<UpgradePointsRewardItemView>("Prefabs/Items/UpgradePointsRewardItem", parenTransform);
        }
        #endregion
    }
}
