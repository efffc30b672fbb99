using NORLAVEX.Battle.Inventory;

namespace NORLAVEX.Battle.Weapon.Magazine
{
    /// <summary>
    /// Reloads the whole magazine at once after ReloadTime seconds, taking from the inventory as
    /// many rounds as the magazine misses (or what is left).
    /// </summary>
    public class ManualReloadBehaviour : MagazineReloadBehaviour
    {
        public ManualReloadBehaviour(IRangedWeaponModel model, IInventory inventory) : base(model, inventory)
        {
        }

        protected override void OnUpdate(float deltaTime)
        {
            Model.LoadAmmoTimer += deltaTime;
            var progress = Model.ReloadTime > 0f ? Model.LoadAmmoTimer / Model.ReloadTime : 1f;
            RaiseAmmoReloading(progress);
            if (progress < 1f)
            {
                return;
            }

            var charged = Inventory.GetAmmo(AmmoDesignId, MissingAmmo);
            Model.AmmoInMagazine += charged;
            Finish(charged);
        }
    }
}
