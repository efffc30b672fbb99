// Stand-in for the game's server: routing. A handler is a static method `static object Name(Request request)`
// in a Routes*.cs file, marked [Route("GET", "character/profile")] (path under /api/, {name} segments go to
// Request.Path). It returns the reply object (JSON, camelCase) or throws HttpError.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Reflection;
using Newtonsoft.Json;

namespace GameServer
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class RouteAttribute : Attribute
    {
        public RouteAttribute(string method, string path)
        {
            Method = method;
            Path = path;
        }

        public string Method { get; }
        public string Path { get; }
    }

    /// <summary>
    /// A failure reply: the HTTP status, the server's own code and a message, sent as {"code", "message"}.
    /// </summary>
    public sealed class HttpError : Exception
    {
        public HttpError(int statusCode, int serverCode, string message) : base(message)
        {
            StatusCode = statusCode;
            ServerCode = serverCode;
        }

        public int StatusCode { get; }
        public int ServerCode { get; }
    }

    public sealed class Request
    {
        public Request(Server server, HttpListenerRequest request, string body, Dictionary<string, string> path)
        {
            Server = server;
            Body = body;
            Path = path;
            RemoteAddress = ReadAddress(request);
            Query = request.QueryString.AllKeys.Where(k => k != null).ToDictionary(k => k, k => request.QueryString[k]);
            Token = ReadToken(request.Headers);
            Account = Token == null ? null : server.Accounts.ByToken(Token);
            if (Account != null)
            {
                Account.LastCallTime = DateTime.UtcNow;
            }
        }

        public Server Server { get; }
        public string Body { get; }
        public Dictionary<string, string> Path { get; }
        public Dictionary<string, string> Query { get; }
        public string RemoteAddress { get; }

        /// <summary>
        /// The access token of the Authorization header ("Bearer TOKEN"), null when absent.
        /// </summary>
        public string Token { get; }

        /// <summary>
        /// The signed-in account, null when the token is absent or unknown.
        /// </summary>
        public Account Account { get; }

        public Account RequireAccount()
        {
            if (Account == null)
            {
                throw new HttpError(401, 0, Token == null ? "Not signed in" : "Session expired");
            }

            return Account;
        }

        public T Json<T>() where T : new()
        {
            try
            {
                return string.IsNullOrWhiteSpace(Body) ? new T() : JsonConvert.DeserializeObject<T>(Body);
            }
            catch (JsonException e)
            {
                throw new HttpError(400, 0, "Bad request body: " + e.Message);
            }
        }

        internal static string ReadAddress(HttpListenerRequest request)
        {
            try
            {
                return request.RemoteEndPoint.Address.ToString();
            }
            catch (NullReferenceException)
            {
                // The listener may drop the connection of a body-less POST before the handler runs.
                return string.Empty;
            }
        }

        private static string ReadToken(NameValueCollection headers)
        {
            var value = headers["Authorization"];
            const string scheme = "Bearer ";
            return value != null && value.StartsWith(scheme) ? value.Substring(scheme.Length).Trim() : null;
        }
    }

    internal sealed class RouteHandler
    {
        private readonly string _method;
        private readonly string[] _segments;
        private readonly Func<Request, object> _handler;

        public RouteHandler(RouteAttribute route, MethodInfo method)
        {
            _method = route.Method;
            _segments = route.Path.Trim('/').Split('/');
            _handler = (Func<Request, object>) Delegate.CreateDelegate(typeof(Func<Request, object>), method);
        }

        public Dictionary<string, string> Match(string method, string[] segments)
        {
            if (!string.Equals(method, _method, StringComparison.OrdinalIgnoreCase) || segments.Length != _segments.Length)
            {
                return null;
            }

            var values = new Dictionary<string, string>();
            for (var i = 0; i < segments.Length; i++)
            {
                var segment = Uri.UnescapeDataString(segments[i]);
                if (_segments[i].StartsWith("{") && _segments[i].EndsWith("}"))
                {
                    values[_segments[i].Trim('{', '}')] = segment;
                }
                else if (!string.Equals(segment, _segments[i], StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
            }

            return values;
        }

        public object Invoke(Request request)
        {
            return _handler(request);
        }
    }
}
