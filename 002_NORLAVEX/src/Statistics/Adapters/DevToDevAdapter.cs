using System;
using System.Globalization;
using DevToDev;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Adapters
{
    /// <summary>
    /// Hands each event to devtodev as a custom event with its values as parameters; outside
    /// production the SDK's own log is switched on.
    /// </summary>
    public sealed class DevToDevAdapter : IStatisticAdapter
    {
        private readonly bool _isProd;

        public DevToDevAdapter(bool isProd)
        {
            _isProd = isProd;
        }

        public void Initialize()
        {
            Analytics.SetActiveLog(!_isProd);
        }

        public void Send(IStatisticEvent statisticEvent)
        {
            var eventParams = new CustomEventParams();
            foreach (var parameter in statisticEvent.GetParameters())
                eventParams.AddParam(parameter.Key, Convert.ToString(parameter.Value, CultureInfo.InvariantCulture));

            Analytics.CustomEvent(statisticEvent.GetName(), eventParams);
        }
    }
}
