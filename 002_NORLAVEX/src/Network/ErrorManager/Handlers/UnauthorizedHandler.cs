/*
 * Opens the session-expired popup for 401 responses, skipping the call when that popup is already
 * the popup layer's current window.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using Zenject;

namespace NORLAVEX.Network.ErrorManager.Handlers
{
   public sealed class UnauthorizedHandler : IErrorHandler
   {
      private readonly ZenjectSceneLoader _sceneLoader;
      private readonly ViewFacade _viewFacade;
      private readonly IViewManager _viewManager;
      private readonly IToken _token;

      public UnauthorizedHandler([NotNull] ZenjectSceneLoader sceneLoader, 
         [NotNull] ViewFacade viewFacade, [NotNull] IViewManager viewManager, [NotNull] IToken token)
      {
         _sceneLoader = sceneLoader;
         _viewFacade = viewFacade;
         _viewManager = viewManager;
         _token = token;
      }

      public void Handle(IErrorInfo errorInfo)
      {
         if ((_viewManager.GetLayerById(ViewLayers.PopupLayer).CurrentWindow as SessionExpiredPresenter) != null)
         {
            return;
         }

         // Opens with no model; errorInfo is not passed to the popup.
         _viewFacade.OpenPopup<SessionExpiredPresenter>(null, true);
      }
   }
}
