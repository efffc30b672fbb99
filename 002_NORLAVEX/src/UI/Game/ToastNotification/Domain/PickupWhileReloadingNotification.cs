/*
 * Alert toast for a pickup attempted while reloading. It shows a hand icon with the small reload
 * indicator laid over it, plus the localized message.
 */
using SmartLocalization;
using UnityEngine;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public class PickupWhileReloadingNotification : ToastNotification
    {
        private const string MessageKey = "Battle.ToastNotification.PickupWhileReloading.Message";

        public PickupWhileReloadingNotification()
        {
            Text = LanguageManager.Instance.GetTextValue(MessageKey);
            IconPath = "UI/Battle/icon_hand_red";
            // Unlike the exclamation overlays, this overlay is offset by (0.0055, -0.15) and takes
            // (1, 0.47) as its second vector.
            OverlayIcon = new OverlayIcon("UI/Battle/indicator_reload_small",
                new Vector2(0.0055f, -0.15f), new Vector2(1f, 0.47f));
            Color = new Color32(255, 68, 54, 255);
            CompareType = CompareType.None;
        }
    }
}
