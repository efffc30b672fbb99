/*
 * Declares inventory UI builders: a view bound to an IInventory, and a pickup window for a unit
 * controller.
 */
using NORLAVEX.Battle.Inventory;
using NORLAVEX.Battle.Unit;
using NORLAVEX.UI.Game.Inventory;
using UnityEngine;

namespace NORLAVEX.Factory
{
    public interface IInventoryUiFactory
    {
        InventoryView CreateInventoryView(Transform parent, IInventory inventory);
        void CreatePickupWindow(Transform parent, IUnitController unitController);
    }
}
