using System;

namespace NORLAVEX.Lobby.Rest.Configuration
{
    /// <summary>
    /// Base address of a REST API; the game's is moved to the address the metadata reply names.
    /// </summary>
    public class RestConfiguration : IRestConfiguration
    {
        public RestConfiguration(Uri restHost)
        {
            RestHost = restHost;
        }

        public Uri RestHost { get; set; }
    }
}
