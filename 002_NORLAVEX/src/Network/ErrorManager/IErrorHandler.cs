/*
 * Handles a single IErrorInfo, the error type that the REST proxies pass to their fail callbacks.
 */
using NORLAVEX.Lobby.Rest;

namespace NORLAVEX.Network.ErrorManager
{
    public interface IErrorHandler
    {
        void Handle(IErrorInfo errorInfo);
    }
}
