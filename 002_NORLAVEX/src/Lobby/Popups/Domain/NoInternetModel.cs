/*
 * Data for a no-internet popup: a server-error flag, error details and a header key.
 */
using NORLAVEX.Lobby.Rest;

namespace NORLAVEX.Lobby.Popups.Domain
{
    public sealed class NoInternetModel
    {
        public bool ServerError { get; set; }
        public IErrorInfo ErrorInfo { get; set; }
        public string HeaderKey { get; set; }
    }
}
