/*
 * Waits for the player to switch to the slot holding the axe, showing a prompt and an animation
 * that depend on which slot that is. OnActive works out the slot and subscribes to slot switches,
 * and OnFinishStep removes that subscription.
 */
using Design.Model.Enums;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;

namespace NORLAVEX.Tutorial.Battle.Scenarios.EnhancedShoot
{
    public class AxeSelectStep : Step
    {
        private int _axeSlotIndex = -1;

        public AxeSelectStep(ScenarioData scenarioData) : base(scenarioData)
        {
            IgnoreMessage = true;
        }

        protected override void OnActive()
        {
            // The axe slot is derived from slot 0: a melee weapon there puts the axe in slot 1,
            // otherwise the axe is in slot 0.
            var isFirstWeaponIsMelee = TutorialClient.LocalPlayer.Inventory.GetWeapon(0).WeaponModel.Category == WeaponCategory.Melee;

            _axeSlotIndex = isFirstWeaponIsMelee ? 1 : 0;
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, "Tutorial_Axe_Select_Key");
            // Slot 0 plays AxeFirst and slot 1 plays AxeSecond.
            TutorialViewManager.ShowAnimation(_axeSlotIndex == 0 ?  TutorialAnimationType.AxeFirst : TutorialAnimationType.AxeSecond);

            LocalPlayer.WeaponManager.WeaponSlotSwitchEvent += OnWeaponSlotSwitch;
        }

        private void OnWeaponSlotSwitch(int index)
        {
            // Switches to any other slot are ignored, so the step stays active until the axe slot
            // is picked.
            if (index == _axeSlotIndex)
            {
                FinishStep();
            }
        }

        protected override void OnFinishStep()
        {
            LocalPlayer.WeaponManager.WeaponSlotSwitchEvent -= OnWeaponSlotSwitch;
        }
    }
}
