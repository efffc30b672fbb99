/*
 * Gives RestConfiguration a Uri parsed from the URL string; a malformed string throws.
 */
using System;
using NORLAVEX.Lobby.Rest.Configuration;

namespace NORLAVEX.Statistics.Adapters.Bi
{
    public sealed class BiRestConfiguration : RestConfiguration
    {
        public BiRestConfiguration(string url) : base(new Uri(url))
        {
        }
    }
}
