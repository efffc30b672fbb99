/*
 * Teaches medical-kit handling by moving between a pickup step and a kit-use step until a kit is
 * used. The step is chosen by whether the medical kit slot holds anything, both at activation and
 * after a failed step. The scenario ends on any step success, on a failed kit-use step, or on a
 * UseKitEndNotify that the scenario itself receives.
 */
using System;
using System.Collections.Generic;
using Design.Model;
using NORLAVEX.Tutorial.Battle.UI;
using Design.Model.Enums;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using UnityEngine;
using Object = UnityEngine.Object;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Inventory
{
    public class InventoryScenario : TutorialScenario
    {
        private Dictionary<InventoryStepType, InventoryStep> _inventorySteps =
            new Dictionary<InventoryStepType, InventoryStep>();

        /// <summary>
        /// Set in OnFinishScenario; makes NextStep return, so no step starts after the scenario has
        /// ended.
        /// </summary>
        private bool _stepCompleted;

        public InventoryScenario(ScenarioData scenarioData) : base(scenarioData)
        {
            _inventorySteps.Add(InventoryStepType.PickupWait, new PickupWaitStep(scenarioData));
            _inventorySteps.Add(InventoryStepType.HealthKitUse, new HealthKitUseStep(scenarioData));
        }

        public override TutorialScenarioType Type => TutorialScenarioType.Inventory;

        protected override void OnActivate()
        {
            TutorialClient.MessageSubscriber.Subscribe<UseKitEndNotify>(OnUseKitEnd);

            // With no kits the pickup step is chosen; otherwise the use step is chosen before
            // RunStep.
            if (TutorialClient.LocalPlayer.Inventory.MedicalKitsSlot.Count <= 0)
            {
                CurrentStep = _inventorySteps[InventoryStepType.PickupWait];
            }
            else
            {
                CurrentStep = _inventorySteps[InventoryStepType.HealthKitUse];
            }

            RunStep();
        }

        protected override void OnFinishStep(bool succeed)
        {
            if (succeed)
            {
                if (CurrentStep is PickupWaitStep || CurrentStep is HealthKitUseStep)
                {
                    FinishScenario();
                    return;
                }
            }
            else
            {
                // A failed kit-use step also ends the scenario, and NextStep below returns once
                // OnFinishScenario has set _stepCompleted. A failed pickup step, such as one
                // cancelled after an item was picked up, falls through instead and picks
                // HealthKitUse if the slot now holds a kit.
                if (CurrentStep is HealthKitUseStep)
                {
                    FinishScenario();
                }
            }

            NextStep();
        }

        protected override void OnFinishScenario()
        {
            base.OnFinishScenario();
            // The current step is closed as well, then the prompt and the animation are cleared.
            CurrentStep.ForceClose();
            TutorialViewManager.HideMessage(false);
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            _stepCompleted = true;
        }

        private void NextStep()
        {
            if (_stepCompleted)
            {
                return;
            }

            if (!TutorialClient.LocalPlayer.Inventory.MedicalKitsSlot.IsEmpty)
            {
                CurrentStep = _inventorySteps[InventoryStepType.HealthKitUse];
            }
            else
            {
                CurrentStep = _inventorySteps[InventoryStepType.PickupWait];
            }

            RunStep();
        }

        private void OnUseKitEnd(UseKitEndNotify notify)
        {
            // Any kit use ends the scenario, whichever step is running.
            TutorialClient.MessageSubscriber.Unsubscribe<UseKitEndNotify>(OnUseKitEnd);
            FinishScenario();
        }
    }
}
