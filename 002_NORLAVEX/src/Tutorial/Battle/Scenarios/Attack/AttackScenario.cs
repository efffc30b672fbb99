/*
 * Drives the attack lesson from three weapon-manager events. Activation subscribes to shots, slot
 * switches and finished reloads, then shows the first stage. Each handler acts only when _stage is
 * the stage it waits for, so input that belongs to another stage is ignored. ShowStage is the one
 * place that records the stage and swaps the message and pointer. Finishing unsubscribes all three
 * handlers and clears the screen before the base class runs.
 */
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Attack
{
    /// <summary>
    /// The attack lesson, one stage at a time in AttackStepType order: strike with the first
    /// weapon, select the pistol in the second slot, reload it, then shoot it. Each stage shows
    /// the message "Tutorial_" + stage + "_Key" and its pointer animation.
    /// </summary>
    public class AttackScenario : TutorialScenario
    {
        /// <summary>
        /// Zero-based index, matched against the index that WeaponSlotSwitchEvent reports; 1 is the
        /// second slot.
        /// </summary>
        private const int PistolSlot = 1;

        /// <summary>
        /// Written only by ShowStage; every handler reads it to decide whether its event moves the
        /// lesson on.
        /// </summary>
        private AttackStepType _stage;

        public AttackScenario(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        public override TutorialScenarioType Type => TutorialScenarioType.AttackStep;

        protected override void OnActivate()
        {
            // Paired with the three removals in OnFinishScenario, which stop these handlers once
            // the lesson is over.
            LocalPlayer.WeaponManager.WeaponShootEvent += OnWeaponShoot;
            LocalPlayer.WeaponManager.WeaponSlotSwitchEvent += OnWeaponSlotSwitch;
            LocalPlayer.WeaponManager.ReloadWeaponFinishEvent += OnReloadWeaponFinish;
            ShowStage(AttackStepType.AxeAttack);
        }

        protected override void OnFinishStep(bool succeed)
        {
        }

        protected override void OnFinishScenario()
        {
            LocalPlayer.WeaponManager.WeaponShootEvent -= OnWeaponShoot;
            LocalPlayer.WeaponManager.WeaponSlotSwitchEvent -= OnWeaponSlotSwitch;
            LocalPlayer.WeaponManager.ReloadWeaponFinishEvent -= OnReloadWeaponFinish;
            // Passing false hides only the message shown last, which is the current stage's one.
            TutorialViewManager.HideMessage(false);
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            base.OnFinishScenario();
        }

        private void ShowStage(AttackStepType stage)
        {
            _stage = stage;
            TutorialViewManager.HideMessage(false);
            // The enum value becomes its name here, so PistolReload gives the key
            // Tutorial_PistolReload_Key.
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, "Tutorial_" + stage + "_Key");
            switch (stage)
            {
                case AttackStepType.AxeAttack:
                    TutorialViewManager.ShowAnimation(TutorialAnimationType.FirstWeaponAttack);
                    break;
                case AttackStepType.PistolSelect:
                    TutorialViewManager.ShowAnimation(TutorialAnimationType.SecondWeaponSelect);
                    break;
                case AttackStepType.PistolReload:
                    TutorialViewManager.ShowAnimation(TutorialAnimationType.SecondWeaponReload);
                    break;
                case AttackStepType.PistolAttack:
                    TutorialViewManager.ShowAnimation(TutorialAnimationType.SecondWeaponAttack);
                    break;
            }
        }

        private void OnWeaponShoot(WeaponShootData weaponShootData)
        {
            // In the first stage, a shot from any weapon counts as the strike. Shots during the
            // select or reload stage do nothing.
            if (_stage == AttackStepType.AxeAttack)
            {
                ShowStage(AttackStepType.PistolSelect);
            }
            else if (_stage == AttackStepType.PistolAttack)
            {
                FinishScenario();
            }
        }

        private void OnWeaponSlotSwitch(int index)
        {
            // Switching to another slot, or to slot 1 outside the select stage, leaves the stage
            // as it is.
            if (_stage == AttackStepType.PistolSelect && index == PistolSlot)
            {
                ShowStage(AttackStepType.PistolReload);
            }
        }

        private void OnReloadWeaponFinish(int count)
        {
            // The reloaded count is not checked; any finished reload in this stage moves the
            // lesson on.
            if (_stage == AttackStepType.PistolReload)
            {
                ShowStage(AttackStepType.PistolAttack);
            }
        }
    }
}
