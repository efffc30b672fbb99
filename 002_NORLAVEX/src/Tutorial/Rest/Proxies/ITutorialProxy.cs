/*
 * Gets tutorial status, reports a completed tutorial scenario, and reports completion of the
 * battle tutorial with a flag for whether it was skipped.
 */
using System;
using Design.Model.Enums;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Tutorial.Rest.Api;

namespace NORLAVEX.Tutorial.Rest.Proxies
{
    public interface ITutorialProxy
    {
        void GetStatus(Action<TutorialStatusResponce> success, Action<IErrorInfo> fail);
        void Complete(TutorialScenario tutorialScenario, Action success, Action<IErrorInfo> fail);
        void CompleteBattle(bool skipped, Action success, Action<IErrorInfo> fail);
    }
}
