/*
 * Movement lesson: shows the move message and joystick animation, records the start position, and
 * finishes successfully on a new touch or once the player is more than 0.001 units away. A tap
 * alone waits 60 seconds before closing; movement caps that wait at 1 second.
 */
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Steps.MoveStep
{
    public class MoveStep : Step
    {
        private const float SucceedTimer = 1f;
        private const float TimeToCancelStep = 60f;

        private Vector3 _startPosition;
        private bool _completeStep;

        public MoveStep(ScenarioData scenarioData) : base(scenarioData)
        {
            IgnoreMessage = true;
        }

        protected override void OnActive()
        {
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, "Tutorial_Move_Key");
            TutorialViewManager.ShowAnimation(TutorialAnimationType.MoveJoystick);
            _startPosition = LocalPlayer.View.Transform.position;

            // These are set after Run zeroes both timers, so they are the values Step.Update
            // counts down.
            TimerLeft = TimeToCancelStep;
            CloseStepTimer = 0.5f;
        }

        protected override void OnFinishStep()
        {
            TutorialViewManager.HideMessage(false);
        }

        protected override void OnUpdate(float deltaTime)
        {
            if (_completeStep)
            {
                return;
            }

            if (!Completing && AnyButtonPressed())
            {
                FinishStep();
            }

            if (Vector3.Distance(LocalPlayer.View.Transform.position, _startPosition) > 0.001f)
            {
                // For example, tapped at 0 s and moved at 5 s: 55 s left becomes 1 s, so Close
                // comes 1 s later and the result 0.5 s after that.
                TimerLeft = TimerLeft > SucceedTimer ? SucceedTimer : TimerLeft;
                _completeStep = true;
                if (!Completing)
                {
                    FinishStep();
                }
            }
        }
    }
}
