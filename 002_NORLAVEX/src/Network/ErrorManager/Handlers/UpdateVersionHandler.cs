/*
 * Opens the universal popup in new-version mode with an update-required result on every call,
 * ignoring errorInfo.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups.Universal;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Network.ErrorManager.Handlers
{
   public sealed class UpdateVersionHandler : IErrorHandler
   {
      private readonly ViewFacade _viewFacade;

      public UpdateVersionHandler([NotNull] ViewFacade viewFacade)
      {
         _viewFacade = viewFacade;
      }

      public void Handle(IErrorInfo errorInfo)
      {
         // Both the popup type and the version result are set so the popup shows the
         // mandatory-update case.
         var model = new UniversalPopupModel
         {
            UniversalPopupType = UniversalPopupType.NewVersion,
            VersionCheckResult = VersionCheckResult.UpdateRequired
         };

         _viewFacade.OpenPopup<UniversalPopup>(model);
      }
   }
}
