// Stand-in for the Adjust SDK for Unity (com.adjust.sdk): there is no attribution service, so each
// tracked event is written to the console with its callback parameters and goes no further.
using System;
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public sealed class AdjustEvent
    {
        internal readonly string EventToken;
        internal readonly List<string> CallbackParameters = new List<string>();

        public AdjustEvent(string eventToken)
        {
            EventToken = eventToken;
        }

        public void addCallbackParameter(string key, string value)
        {
            CallbackParameters.Add(key + "=" + value);
        }
    }

    public static class Adjust
    {
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            Console.WriteLine("[Adjust] " + adjustEvent.EventToken + " " + string.Join(" ", adjustEvent.CallbackParameters));
        }
    }
}
