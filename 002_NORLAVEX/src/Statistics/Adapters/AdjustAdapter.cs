using System;
using System.Globalization;
using com.adjust.sdk;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Adapters
{
    /// <summary>
    /// Hands each event to Adjust (production builds only), its values as callback parameters.
    /// </summary>
    public sealed class AdjustAdapter : IStatisticAdapter
    {
        public void Initialize()
        {
            // The Adjust SDK starts itself from its own scene object; nothing to set up here.
        }

        public void Send(IStatisticEvent statisticEvent)
        {
            var adjustEvent = new AdjustEvent(statisticEvent.GetName());
            foreach (var parameter in statisticEvent.GetParameters())
                adjustEvent.addCallbackParameter(parameter.Key, Convert.ToString(parameter.Value, CultureInfo.InvariantCulture));

            Adjust.trackEvent(adjustEvent);
        }
    }
}
