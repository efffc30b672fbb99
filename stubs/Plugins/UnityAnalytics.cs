// Stand-in for Unity Analytics (UnityEngine.Analytics): there is no analytics service, so custom
// events are accepted and dropped.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static bool enabled { get; set; }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
        }
    }
}
