/*
 * Handles HTTP 400 responses by opening a server-error NoInternet popup with the disconnect header
 * and the error details, unless the server code is the invalid-token one or that popup is already
 * the popup layer's current window.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups;
using NORLAVEX.Lobby.Popups.Domain;
using NORLAVEX.Lobby.Popups.Universal;
using NORLAVEX.Lobby.Rest;

namespace NORLAVEX.Network.ErrorManager.Handlers
{
   public sealed class BadRequestHandler : IErrorHandler
   {
      private const int InvalidTokenServerCode = 1001;

      private readonly ViewFacade _viewFacade;
      private readonly IViewManager _viewManager;

      public BadRequestHandler([NotNull] ViewFacade viewFacade, [NotNull] IViewManager viewManager)
      {
         _viewFacade = viewFacade;
         _viewManager = viewManager;
      }

      public void Handle(IErrorInfo errorInfo)
      {
         // Server code 1001 is ignored here entirely; no popup is shown for it.
         if (PossibleError(errorInfo))
         {
            return;
         }

         // Keeps a second NoInternet popup from opening over one already current on the popup
         // layer.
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

      private bool PossibleError(IErrorInfo errorInfo)
      {
         // A null errorInfo is not filtered; it continues and the model carries a null ErrorInfo.
         if (errorInfo is null)
         {
            return false;
         }

         return errorInfo.ServerCode == InvalidTokenServerCode;
      }
   }
}
