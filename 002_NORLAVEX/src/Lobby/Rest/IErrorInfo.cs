/*
 * Describes a failed request by HTTP status, server code and message; FailEventHandler receives
 * one of these.
 */
using System.Net;

namespace NORLAVEX.Lobby.Rest
{
    public delegate void FailEventHandler(IErrorInfo errorInfo);

    public interface IErrorInfo
    {
        HttpStatusCode HttpStatusCode { get; }

        int ServerCode { get; }

        string Message { get; }
    }
}
