/*
 * Positions the kill feed for the room's game mode and hands each kill notification to one of a
 * fixed set of notification slots. A slot that is not active and enabled is used first. When every
 * slot is busy, the slot at sibling index 0 is reused instead.
 */
using Design.Model.Enums;
using JetBrains.Annotations;
using NORLAVEX.UI.Game.ToastNotification.Domain;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.UI.Game.ToastNotification.Kill
{
    public class KillFeedView : MonoBehaviour
    {
        [SerializeField, UsedImplicitly] private Transform _soloModePosition;
        [SerializeField, UsedImplicitly] private Transform _squadModePosition;
        [SerializeField, UsedImplicitly] private KillNotificationView[] _killNotificationViews;
        
        public void SetupMode(GameMode gameMode)
        {
            // Solo uses its own anchor, and every other mode uses the squad anchor.
            transform.position = gameMode == GameMode.Solo ? _soloModePosition.position : _squadModePosition.position;
        }

        public void ApplyNotification(IToastNotification notification)
        {
            foreach (var KillNotificationView in _killNotificationViews)
            {
                if (KillNotificationView.isActiveAndEnabled == false)
                {
                    KillNotificationView.ApplyNotification(notification);
                    return;
                }
            }
            
            // All slots are busy, so the first slot in hierarchy order is overwritten. If no slot
            // sits at sibling index 0, the notification is dropped.
            foreach (var KillNotificationView in _killNotificationViews)
            {
                if (KillNotificationView.transform.GetSiblingIndex() == 0)
                {
                    KillNotificationView.ApplyNotification(notification);
                    return;
                }
            }
        }
    }
}
