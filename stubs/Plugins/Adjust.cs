// Stand-in for the Adjust SDK for Unity (com.adjust.sdk): there is no attribution service, so
// tracked events are accepted and dropped.
namespace com.adjust.sdk
{
    public sealed class AdjustEvent
    {
        public AdjustEvent(string eventToken)
        {
        }

        public void addCallbackParameter(string key, string value)
        {
        }
    }

    public static class Adjust
    {
        public static void trackEvent(AdjustEvent adjustEvent)
        {
        }
    }
}
