/*
 * Creates battle inventory UI from Resources prefabs through the Zenject container, so each
 * spawned component has its injections before the methods here hand it its data.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Inventory;
using NORLAVEX.Battle.Unit;
using NORLAVEX.UI.Game.Inventory;
using NORLAVEX.UI.Game.Inventory.Pickup;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Builds the battle's inventory view and pickup window from their prefabs, through the
    /// container, under a parent transform.
    /// </summary>
    public class InventoryUiFactory : IInventoryUiFactory
    {
        private const string InventoryViewPath = "UI/InventoryView";
        private const string PickupWindowPath = "UI/PickupWindow";

        [Inject, UsedImplicitly] private readonly DiContainer _container;

        public InventoryView CreateInventoryView(Transform parent, IInventory inventory)
        {
            // Each call makes a new view under parent and returns it, so the caller owns its
            // lifetime.
            var view = _container.InstantiatePrefabResourceForComponent<InventoryView>(InventoryViewPath, parent);
            view.ApplyInventory(inventory);
            return view;
        }

        public void CreatePickupWindow(Transform parent, IUnitController unitController)
        {
            // Nothing is returned, so each call leaves a new window under parent that the caller
            // cannot reach directly.
            _container.InstantiatePrefabResourceForComponent<PickupWindowPresenter>(PickupWindowPath, parent).Init(unitController);
        }
    }
}
