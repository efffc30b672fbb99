/*
 * Instantiates workshop upgrade UI items from fixed prefab resource paths through the injected
 * container, which also injects each instance. Each item is parented under the transform the
 * caller passes. The container arrives by field injection, so the factory needs Zenject injection
 * before these methods run.
 */
using JetBrains.Annotations;
using NORLAVEX.Lobby.Screens.Workshop.Upgrades;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Factory
{
    public class UpgradesFactory
    {
        [UsedImplicitly]
        [Inject]
        private readonly DiContainer _container;
        public UpgradeStatusItem CreateUpgradeStatusItem(Transform parentTransform)
        {
            return _container.InstantiatePrefabResourceForComponent<UpgradeStatusItem>("Prefabs/Items/UpgradeStatusItem", parentTransform);
        }
    
        public UpgradeGroupElement CreateUpgradeGroupElement(Transform parentTransform)
        {
            return _container.InstantiatePrefabResourceForComponent<UpgradeGroupElement>("Prefabs/Items/UpgradeGroupElement", parentTransform);
        }
    }
}
