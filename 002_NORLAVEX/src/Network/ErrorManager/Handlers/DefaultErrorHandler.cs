/*
 * Fallback handler for unmapped status codes: opens a server-error NoInternet popup with the
 * disconnect header and the error details, unless a NoInternet popup is already the popup layer's
 * current window.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups;
using NORLAVEX.Lobby.Popups.Domain;
using NORLAVEX.Lobby.Rest;

namespace NORLAVEX.Network.ErrorManager.Handlers
{
   public sealed class DefaultErrorHandler : IErrorHandler
   {
      private readonly ViewFacade _viewFacade;
      private readonly IViewManager _viewManager;

      public DefaultErrorHandler([NotNull] ViewFacade viewFacade, [NotNull] IViewManager viewManager)
      {
         _viewFacade = viewFacade;
         _viewManager = viewManager;
      }

      public void Handle(IErrorInfo errorInfo)
      {
         // Only the popup layer's current window is checked; if it is a NoInternet popup, this
         // call does nothing.
         if ((_viewManager.GetLayerById(ViewLayers.PopupLayer).CurrentWindow as NoInternetPresenter) != null)
         {
            return;
         }

         var model = new NoInternetModel
         {
            ServerError = true,
            HeaderKey = "NoInternetPopup.Disconnect.Header",
            ErrorInfo = errorInfo
         };
         _viewFacade.OpenPopup<NoInternetPresenter>(model);
      }
   }
}
