/*
 * Declares callback-based HTTP calls, two GET and two POST overloads; each reports through a
 * SuccessEventHandler or a FailEventHandler instead of returning a value.
 */
using System.Collections.Generic;
namespace NORLAVEX.Lobby.Rest
{
    public interface IRestClient
    {
        void GetRequest(string url,
            IDictionary<string, string> headers,
            SuccessEventHandler success,
            FailEventHandler fail);

        /// <summary>
        /// A GET overload that also carries a postData string body along with the headers.
        /// </summary>
        void GetRequest(string url,
            IDictionary<string, string> headers,
            string postData,
            SuccessEventHandler success,
            FailEventHandler fail);

        /// <summary>
        /// Sends form fields and, unlike the other overloads, takes no headers.
        /// </summary>
        void PostRequest(string url,
            Dictionary<string, string> formFields,
            SuccessEventHandler success,
            FailEventHandler fail);

        void PostRequest(string url,
            IDictionary<string, string> headers,
            string postData,
            SuccessEventHandler success,
            FailEventHandler fail);
    }
}
