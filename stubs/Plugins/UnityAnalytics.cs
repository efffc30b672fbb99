// Stand-in for Unity Analytics (UnityEngine.Analytics): there is no analytics service. While enabled,
// each custom event is written to the console with its data and goes no further; while disabled it is
// dropped, as the SDK drops it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static bool enabled { get; set; }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (enabled)
            {
                Debug.Log("[Unity Analytics] " + customEventName + " " + string.Join(" ", eventData.Select(d => d.Key + "=" + d.Value)));
            }
        }
    }
}
