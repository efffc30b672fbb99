using NORLAVEX.Battle.Inventory;
using NORLAVEX.Core;

namespace NORLAVEX.Battle.Unit
{
    /// <summary>
    /// The unit the local player drives; its weapon manager carries the weapon events the battle
    /// listeners send to the server.
    /// </summary>
    public class LocalUnitController : UnitController
    {
        public LocalUnitController(IUpdateSubscriber updateSubscriber, IUnitView view, IUnitModel model, IInventory inventory)
            : base(updateSubscriber, view, model, inventory)
        {
            WeaponManager = new WeaponManager(this);
        }

        public IUnitWeaponManager WeaponManager { get; }

        /// <summary>
        /// A finished slot change is announced through the weapon manager.
        /// </summary>
        protected override void OnWeaponSwitched(int slot)
        {
            WeaponManager.InvokeWeaponSlotSwitchEvent(slot);
        }
    }
}
