/*
 * Builds the kill toast text. The constructor stores the trimmed victim name and sets the color to
 * white, but leaves Text unset until one of the Show methods is called. Both methods fill the same
 * localized kill message with a killer label first and the victim name second.
 */
using SmartLocalization;
using UnityEngine;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public class KillNotification : ToastNotification
    {
        private const string PlayerNameKey = "Battle.ToastNotification.PlayerName.Message";
        private const string MessageKey = "Battle.ToastNotification.Kill.Message";
        private const string SafezoneName = "Battle.ToastNotification.SafezoneName.Message";
        private const string SuicideName = "Battle.ToastNotification.Suicide.Message";

        private string _victimName;

        public KillNotification(string victimName)
        {
            _victimName = victimName.Trim();
            Color = Color.white;
            CompareType = CompareType.None;
        }

        /// <summary>
        /// Uses the localized safezone label as the killer. If the kill message is null or empty,
        /// Text is left unchanged.
        /// </summary>
        public void ShowKillBySafezone()
        {
            var message = LanguageManager.Instance.GetTextValue(MessageKey);
            if (!string.IsNullOrEmpty(message))
            {
                Text = string.Format(
                    message,
                    LanguageManager.Instance.GetTextValue(SafezoneName),
                    _victimName);
            }
        }

        public void ShowKillByPlayer(string killerName, bool killerLocalPlayer)
        {
            killerName = killerName.Trim();

            var message = LanguageManager.Instance.GetTextValue(MessageKey);

            // When the trimmed names match exactly, the kill counts as a suicide. The suicide
            // message then takes one argument: the local player label, or the victim's own name.
            if (killerName.Equals(_victimName))
            {
                message = LanguageManager.Instance.GetTextValue(SuicideName);

                Text = string.Format(message, killerLocalPlayer
                    ? LanguageManager.Instance.GetTextValue(PlayerNameKey)
                    : _victimName);

                return;
            }

            if (killerLocalPlayer)
            {
                Text = string.Format(
                    message,
                    LanguageManager.Instance.GetTextValue(PlayerNameKey),
                    _victimName);

                // Only kills by the local player turn yellow. All other kills keep the white set
                // in the constructor.
                Color = Color.yellow;
                return;
            }

            Text = string.Format(message, killerName, _victimName);
        }
    }
}
