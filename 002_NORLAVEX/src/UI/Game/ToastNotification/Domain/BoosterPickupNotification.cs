/*
 * Pickup toast for a booster, pointing the base class at the booster icons folder plus the asset
 * name.
 */
using Design.Model.Entity;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public sealed class BoosterPickupNotification : PickupNotification
    {
        public BoosterPickupNotification(Booster booster)
            : base(booster, "UI/IconsContent/IconsBooster/" + booster.AssetName)
        {
        }
    }
}
