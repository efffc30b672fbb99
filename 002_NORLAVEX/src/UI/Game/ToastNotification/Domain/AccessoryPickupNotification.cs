/*
 * Pickup toast for an accessory: the base class builds the text, and this class only supplies the
 * accessory icon path.
 */
using Design.Model.Entity;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public sealed class AccessoryPickupNotification : PickupNotification
    {
        public AccessoryPickupNotification(AccessoryObject accessoryObject)
            : base(accessoryObject, "UI/IconsContent/IconsAccessory/" + accessoryObject.AssetName)
        {
        }
    }
}
