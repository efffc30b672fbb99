/*
 * Declares an internal file load by name and etag that reports through success or fail callbacks.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Cdn
{
    interface ICdnProxy
    {
        void LoadFile(string fileName, string etag, Action<FileLoadedResponse> success, Action<IErrorInfo> fail);
    }
}
