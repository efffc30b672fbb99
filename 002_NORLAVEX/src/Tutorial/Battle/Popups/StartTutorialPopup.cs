using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Tutorial.Signals;
using Zenject;

namespace NORLAVEX.Tutorial.Battle.Popups
{
    /// <summary>
    /// The battle tutorial's opening popup; closing it starts the tutorial's scenarios.
    /// </summary>
    public class StartTutorialPopup : WindowPresenter
    {
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        protected override void OnCloseClick()
        {
            base.OnCloseClick();
            _signalBus.Fire(new StartTutorialSignal());
        }
    }
}
