/*
 * Tutorial step that keeps the caller's id list and a flag that finishing resets; activation does
 * nothing. Its private handlers either cancel the step on a materials tab click or clear the
 * tutorial animation.
 */
using Design.Model.Enums;
using System.Collections.Generic;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Model;
using UnityEngine;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft.Steps
{
    public class SelectBlueprintStep : Step
    {
        /// <summary>
        /// The ref parameter is stored as the same list object, so this step and the caller share
        /// its contents.
        /// </summary>
        public SelectBlueprintStep(ScenarioData scenarioData, ref List<int> ids) :
            base(scenarioData)
        {
            _ids = ids;
        }
        private const OutfitCategory OutfitCategoryForTutorial = OutfitCategory.Primary;

        private List<int> _ids;
        private bool _isAnimationAdd;

        protected override void OnActive()
        {
        }

        protected override void OnFinishStep()
        {
            _isAnimationAdd = false;
        }

        private void OnMaterialsTabClick(bool status)
        {
            CancelStep();
        }

        private void OnStartCraft()
        {
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
        }
    }
}
