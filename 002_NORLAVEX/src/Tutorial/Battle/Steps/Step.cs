/*
 * Base for tutorial steps. Run resets state, stores the finish action and calls OnActive. A
 * subclass ends the step with FinishStep (success) or CancelStep (failure), both of which set
 * Completing. While completing, Update first counts TimerLeft down and calls Close, which hides
 * the message unless IgnoreMessage is set and runs OnFinishStep. It then counts CloseStepTimer
 * down and passes Succeed to the finish action once. OnUpdate runs every frame.
 */
using System;
using NORLAVEX.Battle.Network.LiteNet;
using NORLAVEX.Battle.Unit;
using NORLAVEX.DesignModel;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Statistics;
using NORLAVEX.Core.ZenjectUi;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Steps
{
    public abstract class Step : IStep
    {
        /// <summary>
        /// Cleared before it is invoked and by ForceClose, so it fires at most once per Run.
        /// </summary>
        private Action<bool> _onFinishAction;

        protected Step(ScenarioData scenarioData)
        {
            TutorialClient = scenarioData.TutorialClient;
            DesignSnapshot = scenarioData.DesignSnapshot;
            TutorialViewManager = scenarioData.TutorialViewManager;
            ViewManager = scenarioData.ViewManager;
            TutorialEventHandler = scenarioData.TutorialEventHandler;
        }

        protected bool Completing { get; private set; }
        /// <summary>
        /// When true, Close leaves the dialog message up, and the subclass hides it itself.
        /// </summary>
        protected bool IgnoreMessage { get; set; }

        protected bool Succeed { get; private set; }

        /// <summary>
        /// Seconds to wait after completing before Close; Run zeroes it before OnActive, so only
        /// values set in OnActive or later take effect.
        /// </summary>
        protected float TimerLeft { get; set; }
        /// <summary>
        /// Seconds between Close and reporting the result; Run also zeroes it.
        /// </summary>
        protected float CloseStepTimer { get; set; }

        protected IDesignSnapshot DesignSnapshot { get; }
        protected TutorialClient TutorialClient { get; }
        protected ITutorialViewManager TutorialViewManager { get; }
        protected ViewManager ViewManager { get; }
        protected Statistics.ITutorialEventHandler TutorialEventHandler { get; }

        protected LocalUnitController LocalPlayer => TutorialClient.LocalPlayer;

        public void Dispose()
        {
            OnDispose();
        }

        public void Run(Action<bool> onFinishAction)
        {
            Debug.Log($"Run tutor {GetType()}");
            TimerLeft = 0;
            CloseStepTimer = 0;
            Completing = false;
            Succeed = false;
            _onFinishAction = onFinishAction;
            OnActive();
        }

        public void ForceClose()
        {
            Close();
            // Dropping the action means the owner's callback never fires for this run.
            _onFinishAction = null;
        }

        public void Close()
        {
            if (!IgnoreMessage)
            {
                TutorialViewManager.HideMessage();
            }

            OnFinishStep();
        }

        public void Update(float deltaTime)
        {
            if (Completing)
            {
                // With both timers at 0: on the first update TimerLeft goes below 0 and Close
                // runs; on the second, CloseStepTimer goes below 0 and the result is reported.
                if (TimerLeft >= 0f)
                {
                    TimerLeft -= deltaTime;
                    if (TimerLeft <= 0)
                    {
                        Close();
                    }
                }
                else if (CloseStepTimer >= 0f)
                {
                    CloseStepTimer -= deltaTime;

                    if (CloseStepTimer <= 0)
                    {
                        Debug.Log($"Finish Step{GetType()}");
                        var onfinishAction = _onFinishAction;
                        // Cleared before invoking, because the callback may rerun this same step,
                        // and Run would then store a new action that must not be wiped afterwards.
                        _onFinishAction = null;
                        onfinishAction?.Invoke(Succeed);
                    }
                }
            }

            // Runs even while completing, so subclass checks continue during the countdown.
            OnUpdate(deltaTime);
        }

        protected abstract void OnActive();
        protected abstract void OnFinishStep();

        protected virtual void OnUpdate(float deltaTime)
        {
        }

        protected virtual void OnDispose()
        {
        }

        protected void FinishStep()
        {
            Completing = true;
            // Calling this after CancelStep turns the result into success.
            Succeed = true;
        }

        protected void CancelStep()
        {
            // Succeed stays false, as Run left it.
            Completing = true;
        }

        protected bool AnyButtonPressed()
        {
            for (var i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
