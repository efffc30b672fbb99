using NORLAVEX.Battle.Inventory;

namespace NORLAVEX.Battle.Weapon.Magazine
{
    /// <summary>
    /// Reload of a ranged weapon from its holder's inventory; the magazine fill (rounds over
    /// magazine size) and the round count are reported on every change of the magazine.
    /// </summary>
    public abstract class MagazineReloadBehaviour : ReloadBehaviour
    {
        protected MagazineReloadBehaviour(IRangedWeaponModel model, IInventory inventory)
        {
            Model = model;
            Inventory = inventory;
            Model.AmmoInMagazineChanged += OnAmmoInMagazineChanged;
        }

        protected IRangedWeaponModel Model { get; }

        protected IInventory Inventory { get; }

        protected int AmmoDesignId => Model.Ammo.Model.Id;

        protected int MissingAmmo => Model.MagazineSize - Model.AmmoInMagazine;

        public override void Dispose()
        {
            Model.AmmoInMagazineChanged -= OnAmmoInMagazineChanged;
            base.Dispose();
        }

        protected override bool CanReload()
        {
            return MissingAmmo > 0 && Inventory.GetAmmoCount(AmmoDesignId) > 0;
        }

        protected override void OnBegin()
        {
            Model.LoadAmmoTimer = 0f;
            RaiseAmmoReloading(0f);
        }

        private void OnAmmoInMagazineChanged(int ammo)
        {
            var fill = Model.MagazineSize > 0 ? (float)ammo / Model.MagazineSize : 0f;
            RaiseUpdateAmmoMagazine(fill, ammo);
        }
    }
}
