using SmartLocalization;
using UnityEngine;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    /// <summary>
    /// Toast announcing how many players are still alive.
    /// </summary>
    public sealed class UpdateAliveCountNotification : ToastNotification
    {
        private const string MessageKey = "Battle.ToastNotification.AliveCount.Message";

        public UpdateAliveCountNotification(int aliveCount)
        {
            var message = LanguageManager.Instance.GetTextValue(MessageKey);

            // The count fills the message's single placeholder; without a translation the raw key
            // is shown.
            Text = message != null ? string.Format(message, aliveCount) : MessageKey;
            Color = Color.white;
            CompareType = CompareType.None;
        }
    }
}
