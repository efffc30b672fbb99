/*
 * Declares a remote key-value cache with a get and set pair each for int, float and string values.
 * Getters return a typed response object through the success callback; setters report only success
 * or failure.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IClientCacheProxy
    {
        void GetInt(string key, Action<CacheIntResponse> success, Action<IErrorInfo> fail);
        void SetInt(string key, int value, Action success, Action<IErrorInfo> fail);

        void GetFloat(string key, Action<CacheFloatResponse> success, Action<IErrorInfo> fail);
        void SetFloat(string key, float value, Action success, Action<IErrorInfo> fail);

        void GetString(string key, Action<CacheStringResponse> success, Action<IErrorInfo> fail);
        void SetString(string key, string value, Action success, Action<IErrorInfo> fail);
    }
}
