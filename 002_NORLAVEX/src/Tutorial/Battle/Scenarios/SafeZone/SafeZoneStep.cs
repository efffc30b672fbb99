/*
 * Runs one safe-zone attempt. OnActive shows the message, listens for UserOutsideSafeZone and
 * sends a SafezoneAnnounceSync that moves from a fixed source area to a destination centred on a
 * scene point. OnUpdate counts to the start delay, then opens door 1 and sends
 * SafezoneActivateSync. The attempt succeeds on a false UserOutsideSafeZone status and is
 * cancelled when health drops to the threshold.
 */
using System;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Safezone;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using UnityEngine;
using Vector2 = Torderia.Messaging.Protocol.Dto.Simple.Vector2;

namespace NORLAVEX.Tutorial.Battle.Scenarios.SafeZone
{
    public class SafeZoneStep : NORLAVEX.Tutorial.Battle.Steps.Step
    {
        /// <summary>
        /// Serves as both the announce message's ActiveIn and the local countdown threshold, so the
        /// message and the local activation both fall 5 seconds after OnActive.
        /// </summary>
        private const int SafezoneStartDelay = 5;
        private const int SafezoneDuration = 10;
        /// <summary>
        /// Read only as a health threshold: after activation, the attempt is cancelled once health
        /// is at or below 10 + 1 = 11.
        /// </summary>
        private const float SafeZoneAttackDuration = 10;

        private float _timeLeft;
        private bool _isActivate;

        public SafeZoneStep(ScenarioData scenarioData) : base(scenarioData)
        {
            IgnoreMessage = true;
        }

        protected override void OnActive()
        {
            _timeLeft = 0f;
            TutorialViewManager.ShowMessage(positionType: TutorialDialogPosition.LowerCenter,
                messageKey: "Tutorial_SafeZone_Key");
            // Removed in OnFinishStep, which Close runs, so each retry's subscription replaces the
            // previous one rather than stacking.
            TutorialClient.SafezoneManager.UserOutsideSafeZone += OnUserOutsideSafeZone;
            AnnounceSafezone();

            TutorialClient.SafezoneManager.Reset();
            _isActivate = false;
        }

        protected override void OnFinishStep()
        {
            TutorialClient.SafezoneManager.UserOutsideSafeZone -= OnUserOutsideSafeZone;
        }

        protected override void OnUpdate(float deltaTime)
        {
            if (!_isActivate)
            {
                _timeLeft += deltaTime;
                // At 60 frames per second, this is reached after about 300 updates.
                if (_timeLeft >= SafezoneStartDelay)
                {
                    _isActivate = true;
                    ActivateSafezone();
                }
            }
            else if (TutorialClient.LocalPlayer.Model.Health.Value <= SafeZoneAttackDuration + 1)
            {
                // Health is pinned at 1 and the step is cancelled, so the scenario receives
                // succeed false and shows the retry popup.
                TutorialClient.LocalPlayer.Model.Health.Value = 1;
                TutorialViewManager.HideMessage();
                CancelStep();
            }
        }

        private void AnnounceSafezone()
        {
            var transform = GameObject.Find("TutorialLogic/SafeZone_Point").transform;
            var vector2Ff = new Vector2(transform.position.x, transform.position.z);

            var syncMessage = TutorialClient.MessageSyncNotifier.GetMessage<SafezoneAnnounceSync>();
            syncMessage.ActiveIn = new TimeSpan(0, 0, SafezoneStartDelay);
            syncMessage.Dst = new SafezoneArea(vector2Ff, 23f);
            syncMessage.Src = new SafezoneArea(new Vector2(72, 72), 44f);

            TutorialClient.MessageSyncNotifier.Send(syncMessage);
        }

        private void ActivateSafezone()
        {
            TutorialViewManager.OpenDoor(1);
            var syncMessage = TutorialClient.MessageSyncNotifier.GetMessage<SafezoneActivateSync>();
            syncMessage.FinishIn = new TimeSpan(0, 0, SafezoneDuration);
            TutorialClient.MessageSyncNotifier.Send(syncMessage);
        }

        private void OnUserOutsideSafeZone(bool status)
        {
            if (!status)
            {
                FinishStep();
            }
        }
    }
}
