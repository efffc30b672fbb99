using Design.Model.Entity;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    /// <summary>
    /// Pickup toast for a steam kit, with the icon under the kit folder's steam subfolder.
    /// </summary>
    public sealed class SteamKitPickupNotification : PickupNotification
    {
        public SteamKitPickupNotification(SteamKit steamKit)
            : base(steamKit, "UI/IconsContent/IconsKit/IconsSteamKits/" + steamKit.AssetName)
        {
        }
    }
}
