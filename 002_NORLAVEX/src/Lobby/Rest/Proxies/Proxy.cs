/*
 * Shared request path for every proxy. Each protected helper picks GET or POST, waitable or not,
 * and a typed or untyped success, then hands off to Send. Send builds the URL and headers, wraps
 * the callbacks with the overlay and dispose checks, and calls IRestClient. Typed successes then
 * pass through Read, and every failure, from the network or from parsing, ends in Fail. Subclasses
 * supply only RootPath and OnDispose.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Configuration;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    /// <summary>
    /// Base of the REST proxies. A call goes to RestHost + RootPath + "/" + path with the access token
    /// in the Authorization header ("Bearer token"); a successful reply is read with Newtonsoft into
    /// T. A failure fires NetworkErrorSignal, then calls fail. Waitable calls show the waiting overlay
    /// (BeginWaitingSignal / EndWaitingSignal) until the reply comes. After Dispose no callback runs.
    /// </summary>
    public abstract class Proxy : IProxy, IDisposable
    {
        public const string AuthorizationHeader = "Authorization";
        public const string TokenScheme = "Bearer ";

        [Inject, UsedImplicitly] private IRestClient _restClient;
        [Inject, UsedImplicitly] private IRestConfiguration _restConfiguration;
        [Inject, UsedImplicitly] private IToken _token;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        /// <summary>
        /// Set by Dispose and checked only inside the reply callbacks. A request already sent still
        /// completes and still ends its overlay, but its success and fail are dropped.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// First path segment of the subclass: "booster" with path "equip" gives RestHost +
        /// "booster/equip".
        /// </summary>
        protected abstract string RootPath { get; }

        public void Dispose()
        {
            _disposed = true;
            OnDispose();
        }

        protected abstract void OnDispose();

        protected void GetRequest<T>(string path, string body, Action<T> success, Action<IErrorInfo> fail)
        {
            Send(false, false, path, body, (text, bytes, headers) => Read(text, success, fail), fail);
        }

        protected void GetRequest(string path, string body, Action success, Action<IErrorInfo> fail)
        {
            Send(false, false, path, body, (text, bytes, headers) => success?.Invoke(), fail);
        }

        protected void PostRequest<T>(string path, string body, Action<T> success, Action<IErrorInfo> fail)
        {
            Send(true, false, path, body, (text, bytes, headers) => Read(text, success, fail), fail);
        }

        protected void PostRequest(string path, string body, Action success, Action<IErrorInfo> fail)
        {
            Send(true, false, path, body, (text, bytes, headers) => success?.Invoke(), fail);
        }

        protected void PostWaitableRequest<T>(string path, string body, Action<T> success, Action<IErrorInfo> fail)
        {
            Send(true, true, path, body, (text, bytes, headers) => Read(text, success, fail), fail);
        }

        protected void PostWaitableRequest(string path, string body, Action success, Action<IErrorInfo> fail)
        {
            Send(true, true, path, body, (text, bytes, headers) => success?.Invoke(), fail);
        }

        private void Send(bool post, bool waitable, string path, string body, SuccessEventHandler success,
            Action<IErrorInfo> fail)
        {
            var host = _restConfiguration.RestHost.AbsoluteUri;
            var url = (host.EndsWith("/") ? host : host + "/") + RootPath + "/" + path;
            var headers = new Dictionary<string, string>();
            // While the access token is empty, requests go out with no Authorization header.
            if (!string.IsNullOrEmpty(_token.AccessToken.Value))
            {
                headers[AuthorizationHeader] = TokenScheme + _token.AccessToken.Value;
            }

            if (waitable)
            {
                // Each Begin fired here is matched by one End in whichever of the two callbacks
                // runs.
                _signalBus.Fire<BeginWaitingSignal>();
            }

            SuccessEventHandler onSuccess = (text, bytes, responseHeaders) =>
            {
                if (waitable)
                {
                    // Fired before the dispose check, so a disposed proxy still closes the overlay
                    // it opened.
                    _signalBus.Fire<EndWaitingSignal>();
                }

                if (!_disposed)
                {
                    success(text, bytes, responseHeaders);
                }
            };
            FailEventHandler onFail = errorInfo =>
            {
                if (waitable)
                {
                    _signalBus.Fire<EndWaitingSignal>();
                }

                if (!_disposed)
                {
                    Fail(errorInfo, fail);
                }
            };

            // A POST always sends a body, empty text when body is null. A GET sends one only when
            // body is non-empty and otherwise uses the IRestClient overload without content.
            if (post)
            {
                _restClient.PostRequest(url, headers, body ?? string.Empty, onSuccess, onFail);
            }
            else if (string.IsNullOrEmpty(body))
            {
                _restClient.GetRequest(url, headers, onSuccess, onFail);
            }
            else
            {
                _restClient.GetRequest(url, headers, body, onSuccess, onFail);
            }
        }

        private void Read<T>(string text, Action<T> success, Action<IErrorInfo> fail)
        {
            T response;
            try
            {
                // Null text is read as empty, and Newtonsoft can then return default(T), so
                // success may receive null.
                response = JsonConvert.DeserializeObject<T>(text ?? string.Empty);
            }
            catch (JsonException e)
            {
                // A body that does not fit T is reported like a network failure, with status 0 and
                // server code 0, so callers have a single failure path.
                Fail(new ErrorInfo(0, 0, "Bad response: " + e.Message), fail);
                return;
            }

            // Called outside the try, so only parse errors are turned into failures.
            success?.Invoke(response);
        }

        private void Fail(IErrorInfo errorInfo, Action<IErrorInfo> fail)
        {
            // The signal fires before fail, so shared error handling runs even when the caller
            // passes no fail handler.
            _signalBus.Fire(new NetworkErrorSignal {ErrorInfo = errorInfo});
            fail?.Invoke(errorInfo);
        }
    }
}
