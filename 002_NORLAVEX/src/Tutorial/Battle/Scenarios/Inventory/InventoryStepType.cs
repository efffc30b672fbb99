/*
 * Inventory tutorial steps: waiting for a pickup, opening and closing the inventory, and using a
 * health kit.
 */
namespace NORLAVEX.Tutorial.Battle.Scenarios.Inventory
{
    public enum InventoryStepType
    {
        PickupWait,
        InventoryOpen,
        InventoryClose,
        HealthKitUse
    }
}
