using NORLAVEX.Statistics.Events;
using UnityEngine.Analytics;

namespace NORLAVEX.Statistics.Adapters
{
    /// <summary>
    /// Hands each event to Unity Analytics as a custom event; Unity Analytics collects in production
    /// builds only.
    /// </summary>
    public sealed class UnityAdapter : IStatisticAdapter
    {
        private readonly bool _isProd;

        public UnityAdapter(bool isProd)
        {
            _isProd = isProd;
        }

        public void Initialize()
        {
            Analytics.enabled = _isProd;
        }

        public void Send(IStatisticEvent statisticEvent)
        {
            Analytics.CustomEvent(statisticEvent.GetName(), statisticEvent.GetParameters());
        }
    }
}
