/*
 * Reads and writes typed client cache values (int, float and string) on the server, with one GET
 * and one POST per type. Key and value travel in the query string, so null is passed as the body.
 * The caller's callbacks are handed straight to the inherited helpers.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public class ClientCacheProxy : Proxy, IClientCacheProxy
    {
        protected override string RootPath => "client/cache";

        public void GetInt(string key, Action<CacheIntResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("int?key=" + key, null, success, fail);
        }

        public void SetInt(string key, int value, Action success, Action<IErrorInfo> fail)
        {
            // The key and value are placed in the path as given; for example, key "level" and
            // value 3 give "int?key=level&value=3".
            PostRequest($"int?key={key}&value={value}", null, success, fail);
        }

        public void GetFloat(string key, Action<CacheFloatResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("float?key=" + key, null, success, fail);
        }

        public void SetFloat(string key, float value, Action success, Action<IErrorInfo> fail)
        {
            PostRequest($"float?key={key}&value={value}", null, success, fail);
        }

        public void GetString(string key, Action<CacheStringResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("string?key=" + key, null, success, fail);
        }

        public void SetString(string key, string value, Action success, Action<IErrorInfo> fail)
        {
            PostRequest($"string?key={key}&value={value}", null, success, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
