using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Tutorial.Battle.Popups
{
    /// <summary>
    /// The rules shown on the popup layer once the battle tutorial's battle has ended.
    /// </summary>
    public class TutorialRulesPopup : WindowPresenter
    {
    }
}
