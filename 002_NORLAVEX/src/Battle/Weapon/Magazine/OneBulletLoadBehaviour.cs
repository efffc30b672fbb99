using NORLAVEX.Battle.Inventory;

namespace NORLAVEX.Battle.Weapon.Magazine
{
    /// <summary>
    /// For weapons that spend no ammo (melee): every strike is already loaded, so there is never
    /// anything to reload.
    /// </summary>
    public class OneBulletLoadBehaviour : ReloadBehaviour
    {
        public OneBulletLoadBehaviour(IWeaponModel model, IInventory inventory)
        {
        }

        protected override bool CanReload()
        {
            return false;
        }

        protected override void OnBegin()
        {
        }

        protected override void OnUpdate(float deltaTime)
        {
        }
    }
}
