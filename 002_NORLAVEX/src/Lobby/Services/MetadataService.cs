/*
 * Asks the metadata service for the REST and CDN base addresses for this build's platform and app
 * version, and stores them in the shared configurations.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Build;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Cdn;
using NORLAVEX.Lobby.Rest.Configuration;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public sealed class MetadataService : IMetadataService
    {
        #region Injections

        [Inject, UsedImplicitly] private IMetadataProxy _metadataProxy;
        [Inject, UsedImplicitly] private ICdnConfiguration _cdnConfiguration;
        [Inject, UsedImplicitly] private IRestConfiguration _restConfiguration;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        #endregion

        public void GetEndpoints()
        {
            // The platform comes from the stored build info and the version from Unity's
            // Application.version; both are sent as strings.
            BuildInfo buildInfo = BuildInfo.Load();
            _metadataProxy.GetEndpoints(buildInfo.Platform.ToString(), UnityEngine.Application.version, OnGetEndpointsSuccess,
                OnGetEndpointsFail);
        }

        private void OnGetEndpointsSuccess(EndpointsResponse endpointsResponse)
        {
            // The hosts are set before EndpointsReadySignal fires, so listeners that start
            // requests already see the new addresses. new Uri throws on a malformed address, which
            // also stops the signal.
            _restConfiguration.RestHost = new Uri(endpointsResponse.EnvBaseUrl);
            _cdnConfiguration.CdnHost = new Uri(endpointsResponse.CdnBaseUrl);
            
            _signalBus.Fire(new EndpointsReadySignal{EndpointsResponse = endpointsResponse});
        }

        private void OnGetEndpointsFail(Rest.IErrorInfo errorInfo)
        {
        }
    }
}
