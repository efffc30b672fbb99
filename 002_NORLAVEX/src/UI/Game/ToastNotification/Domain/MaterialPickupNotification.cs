using Design.Model.Entity;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    /// <summary>
    /// Pickup toast for a material, with the icon taken from the material icon folder.
    /// </summary>
    public sealed class MaterialPickupNotification : PickupNotification
    {
        public MaterialPickupNotification(Material material)
            : base(material, "UI/IconsContent/IconsMaterial/" + material.AssetName)
        {
        }
    }
}
