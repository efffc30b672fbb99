/*
 * Pickup toast for ammo, passing the base class an icon path under the ammo icons folder.
 */
using Design.Model.Entity;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public sealed class AmmoPickupNotification : PickupNotification
    {
        public AmmoPickupNotification(Ammo ammo)
            : base(ammo, "UI/IconsContent/IconsAmmo/" + ammo.AssetName)
        {
        }
    }
}
