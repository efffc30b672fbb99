/*
 * Marks the shotgun spawn point on the map and finishes as soon as it activates. The scene must
 * contain TutorialLogic/ShotgunSpawn, otherwise GameObject.Find returns null.
 */
using UnityEngine;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;

namespace NORLAVEX.Tutorial.Battle.Scenarios.BotAgressive
{
    public class GoToShotgunStep : BotAgressiveStep
    {
        private Vector3 _shotgunPos;

        public GoToShotgunStep(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        protected override void OnActive()
        {
            base.OnActive();
            _shotgunPos = GameObject.Find("TutorialLogic/ShotgunSpawn").transform.position;
            TutorialViewManager.ShowItemOnMap(_shotgunPos, 2f, true);

            FinishStep();
        }
    }
}
