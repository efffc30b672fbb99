// Stand-in for the game's server: tutorial progress. The scenarios the client reports completed are kept per
// account (by the number the client sends), and the battle tutorial's completion on the account, which leaves its reward;
// the tutorial's keep-alive ping is answered for a signed-in player.
using System.Collections.Generic;

namespace GameServer
{
    public static class RoutesTutorial
    {
        private static readonly Dictionary<string, List<int>> Scenarios = new Dictionary<string, List<int>>();

        [Route("GET", "tutorial/status")]
        private static object Status(Request request)
        {
            var account = request.RequireAccount();
            return new {Completed = account.TutorialCompleted, CompletedScenarios = Completed(account)};
        }

        private sealed class ScenarioRequest
        {
            public int Scenario { get; set; }
            public bool Skipped { get; set; }
        }

        [Route("POST", "tutorial/scenario/complete")]
        private static object CompleteScenario(Request request)
        {
            var completed = Completed(request.RequireAccount());
            var scenario = request.Json<ScenarioRequest>().Scenario;
            if (!completed.Contains(scenario))
            {
                completed.Add(scenario);
            }

            return null;
        }

        /// <summary>
        /// The first completion, finished or skipped, leaves the battle tutorial's reward waiting in the lobby.
        /// </summary>
        [Route("POST", "tutorial/battle/complete")]
        private static object CompleteBattle(Request request)
        {
            var account = request.RequireAccount();
            if (!account.TutorialCompleted)
            {
                var reward = new PendingReward {Source = "FirstBattle"};
                var item = RoutesLobby.Pick(request.Server.Snapshot.TutorialSettings?.BattleTutorialReward);
                if (item != null)
                {
                    RoutesLobby.Add(reward.Reward, item.GameItem);
                }

                RoutesLobby.AddReward(account, reward);
            }

            account.TutorialCompleted = true;
            return null;
        }

        [Route("GET", "ping/authorized")]
        private static object Ping(Request request)
        {
            request.RequireAccount();
            return null;
        }

        public static List<int> Completed(Account account)
        {
            List<int> completed;
            if (!Scenarios.TryGetValue(account.Id, out completed))
            {
                Scenarios[account.Id] = completed = new List<int>();
            }

            return completed;
        }
    }
}
