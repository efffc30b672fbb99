using System.Net;

namespace NORLAVEX.Lobby.Rest
{
    /// <summary>
    /// A failed request: the HTTP status (0 when no reply came), the server's own code from the error
    /// body, and a message (a timeout's message contains "timeout").
    /// </summary>
    public sealed class ErrorInfo : IErrorInfo
    {
        public ErrorInfo(HttpStatusCode httpStatusCode, int serverCode, string message)
        {
            HttpStatusCode = httpStatusCode;
            ServerCode = serverCode;
            Message = message ?? string.Empty;
        }

        public HttpStatusCode HttpStatusCode { get; }

        public int ServerCode { get; }

        public string Message { get; }

        public override string ToString()
        {
            return string.Format("{0} ({1}) {2}", (int) HttpStatusCode, ServerCode, Message);
        }
    }
}
