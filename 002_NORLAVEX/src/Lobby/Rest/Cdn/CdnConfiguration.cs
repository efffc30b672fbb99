using System;

namespace NORLAVEX.Lobby.Rest.Cdn
{
    /// <summary>
    /// Base address of the file server; null until the metadata reply names it.
    /// </summary>
    public sealed class CdnConfiguration : ICdnConfiguration
    {
        public Uri CdnHost { get; set; }
    }
}
