/*
 * Asks the player to hit with the axe slot and waits for a kill. OnActive works out the axe slot,
 * shows the matching hit prompt, and listens for slot switches and PlayerKilledSync. OnFinishStep
 * removes both listeners.
 */
using Design.Model.Enums;
using Torderia.Messaging.Protocol.Dto.Enums;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;

namespace NORLAVEX.Tutorial.Battle.Scenarios.EnhancedShoot
{
    public class EnhancedShootStep : Step
    {
        private int _axeSlotIndex = -1;

        public EnhancedShootStep(ScenarioData scenarioData) : base(scenarioData)
        {
            IgnoreMessage = true;
        }

        protected override void OnActive()
        {
            var isFirstWeaponIsMelee = TutorialClient.LocalPlayer.Inventory.GetWeapon(0).WeaponModel.Category == WeaponCategory.Melee;

            // Same slot rule as AxeSelectStep: a melee weapon in slot 0 means the axe is in slot 1.
            _axeSlotIndex = isFirstWeaponIsMelee ? 1 : 0;
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, "Tutorial_EnhancedShoot_Key");
            // Slot 0 plays Hit and slot 1 plays AxeHit.
            TutorialViewManager.ShowAnimation(_axeSlotIndex == 0 ?  TutorialAnimationType.Hit : TutorialAnimationType.AxeHit);
            TutorialClient.MessageSubscriber.Subscribe<PlayerKilledSync>(OnPlayerKilledSync);
            LocalPlayer.WeaponManager.WeaponSlotSwitchEvent += OnWeaponSlotSwitch;
        }

        protected override void OnFinishStep()
        {
            LocalPlayer.WeaponManager.WeaponSlotSwitchEvent -= OnWeaponSlotSwitch;
            TutorialClient.MessageSubscriber.Unsubscribe<PlayerKilledSync>(OnPlayerKilledSync);
        }

        private void OnWeaponSlotSwitch(int index)
        {
            // Switching away from the axe slot cancels the step, and EnhanceShootScenario's
            // OnFinishStep then picks a step again.
            if (index != _axeSlotIndex)
            {
                CancelStep();
            }
        }

        private void OnPlayerKilledSync(PlayerKilledSync message)
        {
            // Any PlayerKilledSync finishes the step; the killed player's id is not checked.
            FinishStep();
        }
    }
}
