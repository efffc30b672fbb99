/*
 * Pickup toast for a backpack, whose icon path is the backpack icons folder plus its asset name.
 */
using Design.Model.Entity;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public sealed class BackpackPickupNotification : PickupNotification
    {
        public BackpackPickupNotification(Backpack backpack)
            : base(backpack, "UI/IconsContent/IconsBackPack/" + backpack.AssetName)
        {
        }
    }
}
