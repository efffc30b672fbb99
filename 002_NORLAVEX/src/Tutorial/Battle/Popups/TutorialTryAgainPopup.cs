using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Tutorial.Battle.Popups
{
    /// <summary>
    /// Offers another try of a failed tutorial step. It closes through the view facade, so the
    /// close signal tells the waiting step to run again.
    /// </summary>
    public class TutorialTryAgainPopup : WindowPresenter
    {
        protected override void OnCloseClick()
        {
            IsEnabled = false;
            ViewFacade.CloseView(GetType());
        }
    }
}
