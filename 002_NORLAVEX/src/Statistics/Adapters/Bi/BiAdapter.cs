using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using NORLAVEX.Statistics.Events;
using Newtonsoft.Json;

namespace NORLAVEX.Statistics.Adapters.Bi
{
    /// <summary>
    /// Posts each event as JSON ({"name", "data"}) to the BI endpoint named by env NORLAVEX_BI_URL;
    /// without it events are dropped. The event is serialized before Send returns, since the service
    /// recycles it right after.
    /// </summary>
    public sealed class BiAdapter : IStatisticAdapter
    {
        public const string UrlVariable = "NORLAVEX_BI_URL";

        private static readonly HttpClient Http = new HttpClient();

        private BiRestConfiguration _configuration;

        public void Initialize()
        {
            var url = System.Environment.GetEnvironmentVariable(UrlVariable);
            if (!string.IsNullOrEmpty(url))
                _configuration = new BiRestConfiguration(url);
        }

        public void Send(IStatisticEvent statisticEvent)
        {
            if (_configuration == null)
                return;

            var body = JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "name", statisticEvent.GetName() },
                { "data", statisticEvent }
            });
            Http.PostAsync(_configuration.RestHost, new StringContent(body, Encoding.UTF8, "application/json"));
        }
    }
}
