/*
 * Pickup toast for a MedicalKit, whose icon comes from the medical kit subfolder of the kit icons.
 */
using Design.Model.Entity;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public sealed class HealthKitPickupNotification : PickupNotification
    {
        public HealthKitPickupNotification(MedicalKit medicalKit)
            : base(medicalKit, "UI/IconsContent/IconsKit/IconsMedicalKit/" + medicalKit.AssetName)
        {
        }
    }
}
