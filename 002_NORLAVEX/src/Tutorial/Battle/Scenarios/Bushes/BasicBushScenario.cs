/*
 * Guides the player to a bush marker in the scene and then holds them there until they tap. The
 * scenario aims the move pointer at the marker. When the pointer reports arrival, OnFinishMove
 * blocks the joystick, records the GetBushes step, shows a message and sets _waitTap. OnUpdate
 * polls for a button press only while _waitTap is set, and that press restores control and
 * finishes the scenario.
 */
using Design.Model;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using NORLAVEX.Tutorial.UI;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Bushes
{
    public class BasicBushScenario : TutorialScenario
    {
        /// <summary>
        /// Arrival radius passed to the move pointer; its FinishPoint event ends the walking phase.
        /// </summary>
        private const float TargetFinishRadius = 1.5f;

        /// <summary>
        /// Set only after arrival, so OnUpdate stays idle until the message is on screen.
        /// </summary>
        private bool _waitTap;

        public BasicBushScenario(ScenarioData scenarioData) : base(scenarioData)
        {
        }
        public override TutorialScenarioType Type => TutorialScenarioType.Bushes;

        protected override void OnActivate()
        {
            var bushPoint = GameObject.Find("BasicTutorial/BushesPoint").transform;
            TutorialViewManager.ShowItemOnMap(bushPoint.position);
            TutorialViewManager.TutorialMovePointer.StartPointTo(bushPoint, TargetFinishRadius, 0.4f);
            TutorialViewManager.TutorialMovePointer.FinishPoint += OnFinishMove;
        }

        protected override void OnUpdate(float deltaTime)
        {
            if (!_waitTap)
            {
                return;
            }

            if (AnyButtonPressed())
            {
                _waitTap = false;
                TutorialViewManager.JoystickControlView.BlockControl = false;
                TutorialViewManager.HideMessage(true);
                FinishScenario();
            }
        }

        protected override void OnFinishStep(bool succeed)
        {
        }

        protected override void OnFinishScenario()
        {
            // Also removed here so the handler is detached if the scenario ends before arrival;
            // removing a handler that isn't attached to a C# event does nothing.
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;
            base.OnFinishScenario();
        }

        private void OnFinishMove()
        {
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;
            TutorialViewManager.JoystickControlView.BlockControl = true;
            TutorialEventHandler.CompleteStep(TutorialStepStatics.GetBushes);
            TutorialViewManager.HideItemPointerOnMap();
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, TutorialMessageStatics.BasicBushes, 
                new TutorialDialogModel(new Vector3(0, 115f, 0), new Vector2(705, 170)));
            _waitTap = true;
        }
    }
}
