/*
 * Opens the universal popup in maintenance mode on every call, ignoring errorInfo and without
 * checking for an open duplicate.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups.Universal;
using NORLAVEX.Lobby.Rest;

namespace NORLAVEX.Network.ErrorManager.Handlers
{
   public sealed class MaintenanceHandler : IErrorHandler
   {
      private readonly ViewFacade _viewFacade;

      public MaintenanceHandler([NotNull] ViewFacade viewFacade)
      {
         _viewFacade = viewFacade;
      }

      public void Handle(IErrorInfo errorInfo)
      {
         var model = new UniversalPopupModel
         {
            UniversalPopupType = UniversalPopupType.Maintenance
         };

         _viewFacade.OpenPopup<UniversalPopup>(model);
      }
   }
}
