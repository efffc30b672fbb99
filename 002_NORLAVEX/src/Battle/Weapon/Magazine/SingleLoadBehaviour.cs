using NORLAVEX.Battle.Inventory;

namespace NORLAVEX.Battle.Weapon.Magazine
{
    /// <summary>
    /// Loads one round every ReloadTime seconds until the magazine is full or the inventory has
    /// no more rounds; the finish reports all rounds loaded.
    /// </summary>
    public class SingleLoadBehaviour : MagazineReloadBehaviour
    {
        private int _charged;

        public SingleLoadBehaviour(IRangedWeaponModel model, IInventory inventory) : base(model, inventory)
        {
        }

        protected override void OnBegin()
        {
            _charged = 0;
            base.OnBegin();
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

            Model.LoadAmmoTimer = 0f;
            var round = Inventory.GetAmmo(AmmoDesignId, 1);
            Model.AmmoInMagazine += round;
            _charged += round;
            if (round == 0 || MissingAmmo <= 0 || Inventory.GetAmmoCount(AmmoDesignId) <= 0)
            {
                Finish(_charged);
            }
        }
    }
}
