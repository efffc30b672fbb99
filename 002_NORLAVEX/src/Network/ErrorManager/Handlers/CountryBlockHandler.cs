/*
 * Opens the universal popup in block-by-country mode on every call; errorInfo is ignored and no
 * duplicate check is made.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups.Universal;
using NORLAVEX.Lobby.Rest;

namespace NORLAVEX.Network.ErrorManager.Handlers
{
   public sealed class CountryBlockHandler : IErrorHandler
   {
      private readonly ViewFacade _viewFacade;

      public CountryBlockHandler([NotNull] ViewFacade viewFacade)
      {
         _viewFacade = viewFacade;
      }

      public void Handle(IErrorInfo errorInfo)
      {
         var model = new UniversalPopupModel
         {
            UniversalPopupType = UniversalPopupType.BlockByCountry
         };
         _viewFacade.OpenPopup<UniversalPopup>(model);
      }
   }
}
