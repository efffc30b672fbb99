/*
 * Pickup toast for a blueprint, whose icon is looked up in the outfit icons folder by asset name.
 */
using Design.Model.Entity;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public sealed class BlueprintPickupNotification : PickupNotification
    {
        public BlueprintPickupNotification(Blueprint blueprint)
            : base(blueprint, "UI/IconsContent/IconsOutfit/" + blueprint.AssetName)
        {
        }
    }
}
