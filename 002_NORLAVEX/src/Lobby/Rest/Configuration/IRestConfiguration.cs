/*
 * Declares the REST host as a settable Uri.
 */
using System;
namespace NORLAVEX.Lobby.Rest.Configuration
{
    public interface IRestConfiguration
    {
        Uri RestHost { get; set; }
    }
}
