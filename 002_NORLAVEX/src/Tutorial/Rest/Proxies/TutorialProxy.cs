/*
 * Calls the tutorial endpoints under root path "tutorial". GetStatus reads "status" into a
 * TutorialStatusResponce. Complete and CompleteBattle post JSON bodies to "scenario/complete" and
 * "battle/complete". Each call builds its body, converts it with ToJson and passes both callbacks
 * straight through; the proxy keeps no state of its own.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Tutorial.Rest.Api;
using UnityEngine;
using Design.Model.Enums;
using NORLAVEX.Lobby.Profile;

namespace NORLAVEX.Tutorial.Rest.Proxies
{
    public class TutorialProxy : Proxy, ITutorialProxy
    {
        protected override string RootPath => "tutorial";

        public void GetStatus(Action<TutorialStatusResponce> success, Action<IErrorInfo> fail)
        {
            GetRequest("status", string.Empty,
                success,
                fail);
        }
        
        public void Complete(TutorialScenario tutorialScenario, Action success, Action<IErrorInfo> fail)
        {

            // The enum value is the only content of the body; the server learns which scenario
            // finished from it alone.
            var request = new TutorialScenarioCompleteRequest { TutorialScenario = tutorialScenario };

            PostRequest("scenario/complete", request.ToJson(),
                success, fail);
        }
        
        
        public void CompleteBattle(bool skipped, Action success, Action<IErrorInfo> fail)
        {
            var request = new TutorialBattleCompleteRequest { Skipped = skipped };

            PostRequest("battle/complete", request.ToJson(),
                success, fail);
        }


        protected override void OnDispose()
        {
        }
    }
}
