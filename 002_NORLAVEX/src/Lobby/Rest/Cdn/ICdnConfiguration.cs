/*
 * Declares the CDN host as a settable Uri.
 */
using System;

namespace NORLAVEX.Lobby.Rest.Cdn
{
    public interface ICdnConfiguration
    {
        Uri CdnHost { get; set; }
    }
}
