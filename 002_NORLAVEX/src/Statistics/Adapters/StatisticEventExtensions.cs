using System.Collections.Generic;
using System.Reflection;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics.Adapters
{
    /// <summary>
    /// How the adapters name an event and list its values: the type name without "Event" (e.g.
    /// "Levelup"), and every public property by name.
    /// </summary>
    public static class StatisticEventExtensions
    {
        public static string GetName(this IStatisticEvent statisticEvent)
        {
            var name = statisticEvent.GetType().Name;
            return name.EndsWith("Event") ? name.Substring(0, name.Length - "Event".Length) : name;
        }

        public static IDictionary<string, object> GetParameters(this IStatisticEvent statisticEvent)
        {
            var parameters = new Dictionary<string, object>();
            foreach (var property in statisticEvent.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                parameters[property.Name] = property.GetValue(statisticEvent);

            return parameters;
        }
    }
}
