/*
 * A battle tutorial scenario with a type that can be activated, updated with elapsed time and
 * closed, and that raises a completion event carrying its type.
 */
using System;

namespace NORLAVEX.Tutorial.Battle.Scenarios
{
    public interface ITutorialScenario
    {
        TutorialScenarioType Type { get; }
        event Action<TutorialScenarioType> OnScenarioComplete;

        void Activate();
        void Close();
        void Update(float deltaTime);
    }
}
