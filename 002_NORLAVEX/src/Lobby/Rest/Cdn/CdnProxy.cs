using System;
using System.Collections.Generic;
using System.Net;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Rest.Cdn
{
    /// <summary>
    /// Fetches a file from the file server: CdnHost + fileName. The etag of the copy at hand goes in
    /// If-None-Match, so the server answers 304 (NotModified) when that version is still current;
    /// otherwise the reply carries the file and its new ETag. A failure fires NetworkErrorSignal, then
    /// calls fail.
    /// </summary>
    public sealed class CdnProxy : ICdnProxy
    {
        private const string IfNoneMatchHeader = "If-None-Match";
        private const string EtagHeader = "ETag";

        [Inject, UsedImplicitly] private IRestClient _restClient;
        [Inject, UsedImplicitly] private ICdnConfiguration _cdnConfiguration;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        public void LoadFile(string fileName, string etag, Action<FileLoadedResponse> success, Action<IErrorInfo> fail)
        {
            var headers = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(etag))
            {
                headers[IfNoneMatchHeader] = Quote(etag);
            }

            var host = _cdnConfiguration.CdnHost.AbsoluteUri;
            var url = (host.EndsWith("/") ? host : host + "/") + fileName;
            _restClient.GetRequest(url, headers, (text, bytes, responseHeaders) =>
            {
                string newEtag;
                responseHeaders.TryGetValue(EtagHeader, out newEtag);
                success?.Invoke(new FileLoadedResponse
                {
                    FileName = fileName,
                    Etag = newEtag == null ? null : newEtag.Trim('"'),
                    Text = text,
                    Bytes = bytes
                });
            }, errorInfo =>
            {
                if (errorInfo.HttpStatusCode == HttpStatusCode.NotModified)
                {
                    success?.Invoke(new FileLoadedResponse {FileName = fileName, Etag = etag, NotModified = true});
                    return;
                }

                _signalBus.Fire(new NetworkErrorSignal {ErrorInfo = errorInfo});
                fail?.Invoke(errorInfo);
            });
        }

        private static string Quote(string etag)
        {
            return "\"" + etag.Trim('"') + "\"";
        }
    }
}
