/*
 * Groups the shared services (tutorial client, design snapshot, tutorial view manager, view
 * manager and tutorial event handler) handed to scenario and step constructors, whose base classes
 * copy each one into protected properties. The properties are get-only and set once here; no
 * argument is checked for null.
 */
using NORLAVEX.Battle.Network.LiteNet;
using NORLAVEX.DesignModel;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Statistics;
using NORLAVEX.Core.ZenjectUi;

namespace NORLAVEX.Tutorial.Battle.Scenarios
{
    public class ScenarioData
    {
        public ScenarioData(TutorialClient tutorialClient, IDesignSnapshot designSnapshot, ITutorialViewManager tutorialViewManager, ViewManager viewManager, ITutorialEventHandler tutorialEventHandler)
        {
            TutorialClient = tutorialClient;
            DesignSnapshot = designSnapshot;
            TutorialViewManager = tutorialViewManager;
            ViewManager = viewManager;
            TutorialEventHandler = tutorialEventHandler;
        }

        public TutorialClient TutorialClient { get; }
        public ITutorialViewManager TutorialViewManager { get; }
        public ViewManager ViewManager { get; }
        public IDesignSnapshot DesignSnapshot { get; }
        public ITutorialEventHandler TutorialEventHandler { get; }
    }
}
