/*
 * Runs the HTTP requests of the proxies on the thread pool and hands their results back on the
 * thread that calls Tick. Each public method builds JSON or form content and goes through Send,
 * which copies the headers into a request message and starts Run. Run awaits the reply, turns it
 * into a success or failure closure and enqueues it. Tick drains that queue, so callbacks run only
 * inside Tick, in the order the replies were queued. The HttpClient and the timeout are static and
 * shared by all instances.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Zenject;

namespace NORLAVEX.Lobby.Rest
{
    /// <summary>
    /// IRestClient over System.Net.Http. Requests run asynchronously; their completions are queued and
    /// run from Tick, on the frame thread, as the callers expect. A 2xx reply is a success; any other
    /// status is a failure whose error body {"code": n, "message": "..."} gives ServerCode and Message.
    /// No reply gives status 0 and the exception's message; a request with no reply within the timeout
    /// (20 s, or the seconds in env NORLAVEX_REST_TIMEOUT) says "Request timeout".
    /// </summary>
    public sealed class RestClient : IRestClient, ITickable
    {
        public const string TimeoutVariable = "NORLAVEX_REST_TIMEOUT";

        /// <summary>
        /// Read once, when the class is first used. The variable is parsed as invariant-culture
        /// seconds, so "7.5" gives 7.5 s. A value that does not parse throws from the type
        /// initializer.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(
            double.Parse(Environment.GetEnvironmentVariable(TimeoutVariable) ?? "20", CultureInfo.InvariantCulture));
        /// <summary>
        /// The client's own timeout is turned off so that the per-request CancellationTokenSource
        /// in Run sets the limit.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient {Timeout = System.Threading.Timeout.InfiniteTimeSpan};

        /// <summary>
        /// Filled from pool threads in Run and emptied on the frame thread in Tick, hence a
        /// concurrent queue.
        /// </summary>
        private readonly ConcurrentQueue<Action> _completions = new ConcurrentQueue<Action>();

        public void GetRequest(string url, IDictionary<string, string> headers, SuccessEventHandler success,
            FailEventHandler fail)
        {
            Send(HttpMethod.Get, url, headers, null, success, fail);
        }

        public void GetRequest(string url, IDictionary<string, string> headers, string postData,
            SuccessEventHandler success, FailEventHandler fail)
        {
            // The string is sent as UTF-8 JSON content on a GET. Json returns null for a null
            // string, which makes it a plain GET.
            Send(HttpMethod.Get, url, headers, Json(postData), success, fail);
        }

        public void PostRequest(string url, Dictionary<string, string> formFields, SuccessEventHandler success,
            FailEventHandler fail)
        {
            // Form posts are sent with no custom headers, so this path adds no Authorization
            // header.
            Send(HttpMethod.Post, url, null, new FormUrlEncodedContent(formFields), success, fail);
        }

        public void PostRequest(string url, IDictionary<string, string> headers, string postData,
            SuccessEventHandler success, FailEventHandler fail)
        {
            Send(HttpMethod.Post, url, headers, Json(postData), success, fail);
        }

        public void Tick()
        {
            Action completion;
            // Completions queued while the loop is running are run in this same Tick, since the
            // loop continues until the queue is empty.
            while (_completions.TryDequeue(out completion))
            {
                completion();
            }
        }

        private static HttpContent Json(string postData)
        {
            return postData == null ? null : new StringContent(postData, Encoding.UTF8, "application/json");
        }

        private void Send(HttpMethod method, string url, IDictionary<string, string> headers, HttpContent content,
            SuccessEventHandler success, FailEventHandler fail)
        {
            var request = new HttpRequestMessage(method, url) {Content = content};
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    // TryAddWithoutValidation takes values such as "Bearer token" or a quoted etag
                    // without parsing them. A header that belongs on content, which this
                    // collection refuses, is dropped silently.
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            // Send returns at once; the result arrives later through the queue.
            Task.Run(() => Run(request, success, fail));
        }

        private async Task Run(HttpRequestMessage request, SuccessEventHandler success, FailEventHandler fail)
        {
            Action completion;
            try
            {
                // When Timeout elapses, the token cancels the send, which surfaces as
                // OperationCanceledException and produces the timeout message below.
                using (var timeout = new System.Threading.CancellationTokenSource(Timeout))
                using (var response = await Client.SendAsync(request, timeout.Token))
                {
                    var bytes = await response.Content.ReadAsByteArrayAsync();
                    var text = Encoding.UTF8.GetString(bytes);
                    if (response.IsSuccessStatusCode)
                    {
                        // Response and content headers are merged into one case-insensitive map,
                        // with multi-valued headers joined by commas. This lets CdnProxy find
                        // "ETag" whatever case the server uses.
                        var headers = response.Headers.Concat(response.Content.Headers)
                            .ToDictionary(h => h.Key, h => string.Join(",", h.Value), StringComparer.OrdinalIgnoreCase);
                        // The callback is only captured here; Tick invokes it later on the frame
                        // thread.
                        completion = () => success?.Invoke(text, bytes, headers);
                    }
                    else
                    {
                        var error = ReadError(response.StatusCode, response.ReasonPhrase, text);
                        completion = () => fail?.Invoke(error);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Status 0 marks that no reply came, and the message names the URI that timed out.
                completion = () => fail?.Invoke(new ErrorInfo(0, 0, "Request timeout: " + request.RequestUri));
            }
            catch (Exception e)
            {
                completion = () => fail?.Invoke(new ErrorInfo(0, 0, e.Message));
            }
            finally
            {
                // Disposing the request also disposes the content it owns, whatever the outcome.
                request.Dispose();
            }

            // One completion is queued per request, whether it succeeded or failed.
            _completions.Enqueue(completion);
        }

        private static ErrorInfo ReadError(HttpStatusCode status, string reason, string body)
        {
            var serverCode = 0;
            var message = reason;
            try
            {
                var json = JObject.Parse(body);
                // A body such as {"code": 42, "message": "x"} gives ServerCode 42 and Message "x".
                // Absent fields fall back to 0 and the reason phrase.
                serverCode = (int?) json["code"] ?? 0;
                message = (string) json["message"] ?? reason;
            }
            catch (Exception)
            {
                // Not a JSON error body: the status and its reason phrase are all there is.
            }

            return new ErrorInfo(status, serverCode, message);
        }
    }
}
