/*
 * Fixed toast with the localized no-target text, the small reload indicator icon, and the color
 * shared by the other non-pickup alert toasts. No input changes it.
 */
using Design.Model.Entity;
using SmartLocalization;
using UnityEngine;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public sealed class NoTargetNotification : ToastNotification
    {
        private const string MessageKey = "Battle.ToastNotification.NoTarget.Message";

        public NoTargetNotification()
        {
            Text = LanguageManager.Instance.GetTextValue(MessageKey);
            IconPath = "UI/Battle/indicator_reload_small";
            Color = new Color32(255, 68, 54, 255);
            CompareType = CompareType.None;
        }
    }
}
