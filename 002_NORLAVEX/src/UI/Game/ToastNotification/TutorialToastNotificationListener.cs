/*
 * Tutorial toast listener that leaves out alive-count toasts by skipping the statistics
 * subscription.
 */
namespace NORLAVEX.UI.Game.ToastNotification
{
    public class TutorialToastNotificationListener : ToastNotificationListener
    {
        protected override void SubscribeGameStatistics() { }
    }
}
