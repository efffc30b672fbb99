/*
 * Marks the stealth-zone point on the map and finishes once the local player's body is within 2.5
 * units of it, hiding the map pointer on the way.
 */
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios.BotAgressive
{
    public class StealthzonePointStep : BotAgressiveStep
    {
        private Vector3 _destinationPosition = Vector3.zero;

        public StealthzonePointStep(ScenarioData scenarioData) : base(scenarioData)
        {
            TimerLeft = 0f;
        }

        protected override void OnActive()
        {
            base.OnActive();
            _destinationPosition = GameObject.Find("TutorialLogic/StealthZone_Point").transform.position;
            TutorialViewManager.ShowItemOnMap(_destinationPosition, 2.0f, true);
        }

        protected override void OnFinishStep()
        {
            base.OnFinishStep();
            TutorialViewManager.HideMessage(true);
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            // This check repeats on every update while the player is in range. FinishStep is
            // passed as the callback to HideItemPointerOnMap instead of being called directly.
            if (Vector3.Distance(_destinationPosition, TutorialClient.LocalPlayer.View.BodyTransform.position) < 2.5f)
            {
                TutorialViewManager.HideItemPointerOnMap(FinishStep);
            }
        }
    }
}
