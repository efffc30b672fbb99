/*
 * Base for tutorial scenarios. It copies the shared services, holds the current step and drives
 * it. The owner calls Activate and then Update each frame; Update ticks the current step before
 * the subclass hook. Subclasses set CurrentStep, start it with RunStep and react in OnFinishStep
 * when the step reports through FinishStepCallback. FinishScenario runs OnFinishScenario and then
 * raises OnScenarioComplete with Type, while Close tears down at most once until the next
 * Activate.
 */
using System;
using NORLAVEX.Battle.Network.LiteNet;
using NORLAVEX.DesignModel;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Statistics;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Core.ZenjectUi;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios
{
    public abstract class TutorialScenario : ITutorialScenario
    {
        /// <summary>
        /// Guards Close so that repeated calls close the current step only once; Activate resets
        /// it.
        /// </summary>
        private bool _isClosed;

        protected TutorialScenario(ScenarioData scenarioData)
        {
            TutorialClient = scenarioData.TutorialClient;
            DesignSnapshot = scenarioData.DesignSnapshot;
            TutorialViewManager = scenarioData.TutorialViewManager;
            ViewManager = scenarioData.ViewManager;
            TutorialEventHandler = scenarioData.TutorialEventHandler;
        }

        public abstract TutorialScenarioType Type { get; }

        /// <summary>
        /// Raised by FinishScenario with this scenario's Type, after OnFinishScenario has done its
        /// cleanup.
        /// </summary>
        public event Action<TutorialScenarioType> OnScenarioComplete;

        protected IDesignSnapshot DesignSnapshot { get; }

        protected TutorialClient TutorialClient { get; }

        protected ITutorialViewManager TutorialViewManager { get; }

        protected ViewManager ViewManager { get; }

        protected ITutorialEventHandler TutorialEventHandler { get; }

        /// <summary>
        /// Set by subclasses before RunStep; while it is null, Update and Close skip the step.
        /// </summary>
        protected IStep CurrentStep { get; set; }

        public LocalUnitController LocalPlayer => TutorialClient.LocalPlayer;

        public void Activate()
        {
            _isClosed = false;
            OnActivate();
        }

        public void AddStep(IStep step)
        {
            OnAddStep(step);
        }

        public void Update(float deltaTime)
        {
            // The step is updated first, so a step that reports this frame calls OnFinishStep,
            // which may replace CurrentStep, before OnUpdate runs.
            CurrentStep?.Update(deltaTime);
            OnUpdate(deltaTime);
        }

        public virtual void Close()
        {
            if (!_isClosed)
            {
                _isClosed = true;
                TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
                CurrentStep?.Close();
            }
        }

        protected abstract void OnActivate();

        protected virtual void OnUpdate(float deltaTime)
        {
        }

        protected virtual void OnAddStep(IStep step)
        {
        }

        protected abstract void OnFinishStep(bool succeed);

        protected virtual void OnFinishScenario()
        {
        }

        protected void RunStep()
        {
            // CurrentStep must already be set; the step stores FinishStepCallback as its finish
            // action.
            CurrentStep.Run(FinishStepCallback);
        }

        protected void FinishScenario()
        {
            OnFinishScenario();
            OnScenarioComplete?.Invoke(Type);
        }

        protected bool AnyButtonPressed()
        {
            // Only touches whose phase is Began in this frame count, so a held finger triggers
            // once.
            for (var i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    return true;
                }
            }

            return false;
        }

        private void FinishStepCallback(bool succeed)
        {
            OnFinishStep(succeed);
        }
    }
}
