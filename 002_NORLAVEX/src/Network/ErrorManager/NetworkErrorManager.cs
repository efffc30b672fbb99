/*
 * Routes each NetworkErrorSignal from the SignalBus to one error handler chosen by the response's
 * HTTP status code. Initialize builds the handler table from the injected services and subscribes,
 * so a signal only reaches this class after Initialize. A mapped status always uses its handler;
 * any other status goes to the timeout handler when the message contains "timeout" and to the
 * default handler otherwise.
 */
using System;
using System.Collections.Generic;
using System.Net;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Network.ErrorManager.Handlers;
using Zenject;

namespace NORLAVEX.Network.ErrorManager
{
   public sealed class NetworkErrorManager : IInitializable, IDisposable
   {
      /// <summary>
      /// Status 451 as an HttpStatusCode so it can key the handler table alongside the named codes.
      /// </summary>
      private const HttpStatusCode CountryBlockCode = (HttpStatusCode)451;

      [Inject]
      [UsedImplicitly]
      private ZenjectSceneLoader _sceneLoader;
      [Inject]
      [UsedImplicitly]
      private ViewFacade _viewFacade;
      [Inject]
      [UsedImplicitly]
      private IViewManager _viewManager;
      [Inject]
      [UsedImplicitly]
      private IToken _token;

      [Inject]
      [UsedImplicitly]
      private SignalBus _signalBus;

      /// <summary>
      /// Built once in Initialize; each handler keeps references to the same injected services.
      /// </summary>
      private Dictionary<HttpStatusCode, IErrorHandler> _errorHandlers;
      private IErrorHandler _timeoutErrorHandler;
      private IErrorHandler _defaultErrorHandler;

      public void Initialize()
      {
         _errorHandlers = new Dictionary<HttpStatusCode, IErrorHandler>
         {
            {HttpStatusCode.Unauthorized, new UnauthorizedHandler(_sceneLoader, _viewFacade, _viewManager, _token)},
            {HttpStatusCode.ServiceUnavailable, new MaintenanceHandler(_viewFacade)},
            {CountryBlockCode, new CountryBlockHandler(_viewFacade)},
            {HttpStatusCode.UpgradeRequired, new UpdateVersionHandler(_viewFacade)},
            {HttpStatusCode.BadRequest, new BadRequestHandler(_viewFacade, _viewManager)}
         };

         _timeoutErrorHandler = new TimeoutHandler(_viewFacade, _viewManager);
         _defaultErrorHandler = new DefaultErrorHandler(_viewFacade, _viewManager);

         _signalBus.Subscribe<NetworkErrorSignal>(OnNetworkError);
      }

      public void Dispose()
      {
         // TryUnsubscribe tolerates a missing subscription, such as Dispose running without
         // Initialize.
         _signalBus.TryUnsubscribe<NetworkErrorSignal>(OnNetworkError);
      }

      private void OnNetworkError(NetworkErrorSignal networkErrorSignal)
      {
         // Example: 503 goes to MaintenanceHandler; an unmapped 500 with message "Request Timeout"
         // is lowercased, contains "timeout" and goes to TimeoutHandler. A mapped 400 mentioning
         // timeout still goes to BadRequestHandler.
         if (!_errorHandlers.TryGetValue(networkErrorSignal.ErrorInfo.HttpStatusCode, out var errorHandler))
         {
            errorHandler = _defaultErrorHandler;
            if (networkErrorSignal.ErrorInfo.Message.ToLower().Contains("timeout"))
            {
               errorHandler = _timeoutErrorHandler;
            }
         }

         errorHandler.Handle(networkErrorSignal.ErrorInfo);
      }
   }
}
