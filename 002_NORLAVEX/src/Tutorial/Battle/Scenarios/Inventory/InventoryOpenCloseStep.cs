/*
 * Base for steps that wait until the inventory window reaches a wanted state, open or closed
 * according to WaitOpen. Activation finds the InventoryView and subscribes to its Opened value. If
 * the view is already in the wanted state, the step finishes at once. The subscription is disposed
 * when the step finishes.
 */
using System;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.UI.Game.Inventory;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Inventory
{
    public abstract class InventoryOpenCloseStep : InventoryStep
    {
        private InventoryView _inventoryView;
        private IDisposable _buttonDisposable;
        protected bool WaitOpen { get; set; }

        public InventoryOpenCloseStep(ScenarioData scenarioData, bool waitOpen) : base(scenarioData)
        {
            WaitOpen = waitOpen;
            IgnoreMessage = true;
        }

        protected override void OnActive()
        {
            base.OnActive();
            // Requires an InventoryView in the scene; otherwise FindObjectOfType returns null and
            // the next line throws.
            _inventoryView = Object.FindObjectOfType<InventoryView>();
            _buttonDisposable = _inventoryView.Opened.Subscribe(OnInventoryButtonChanged);
            if (_inventoryView.Opened.Value == WaitOpen)
            {
                FinishStep();
            }
        }

        protected override void OnFinishStep()
        {
            base.OnFinishStep();
            _buttonDisposable?.Dispose();
        }

        private void OnInventoryButtonChanged(bool open)
        {
            if (WaitOpen == open)
            {
                FinishStep();
            }
        }
    }
}
