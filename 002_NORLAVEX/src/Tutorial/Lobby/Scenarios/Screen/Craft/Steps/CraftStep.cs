/*
 * Tutorial step that stores a caller-supplied id list and has a workshop presenter field; its
 * activation and finish hooks contain no logic.
 */
using System.Collections.Generic;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.Steps;
using UnityEngine;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft.Steps
{
    public class CraftStep : Step
    {
        /// <summary>
        /// Storing the ref parameter keeps the list object the caller passed, so later changes to
        /// its contents are visible here. Reassigning the caller's variable afterwards is not.
        /// </summary>
        public CraftStep(ScenarioData scenarioData, ref List<int> ids) :
            base(scenarioData)
        {
            _ids = ids;
        }

        private readonly List<int> _ids;

        private WorkshopPresenter _craftPresenter;

        protected override void OnActive()
        {

        }

        protected override void OnFinishStep()
        {

        }
    }
}
