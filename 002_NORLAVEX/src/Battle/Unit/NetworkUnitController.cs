using NORLAVEX.Battle.Inventory;
using NORLAVEX.Core;

namespace NORLAVEX.Battle.Unit
{
    /// <summary>
    /// A unit of another player, driven by the network control strategy.
    /// </summary>
    public class NetworkUnitController : UnitController
    {
        public NetworkUnitController(IUpdateSubscriber updateSubscriber, IUnitView view, IUnitModel model, IInventory inventory)
            : base(updateSubscriber, view, model, inventory)
        {
        }
    }
}
