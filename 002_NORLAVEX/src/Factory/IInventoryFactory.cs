using NORLAVEX.Battle.Inventory;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Builds a fresh battle inventory from the design data.
    /// </summary>
    public interface IInventoryFactory
    {
        IInventory Create();
    }
}
