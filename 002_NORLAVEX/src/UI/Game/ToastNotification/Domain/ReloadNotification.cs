/*
 * Alert toast asking for a reload of the given weapon, shown with the small reload indicator icon.
 */
using SmartLocalization;
using UnityEngine;
using NORLAVEX.Battle.Weapon;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public sealed class ReloadNotification : ToastNotification
    {
        private const string MessageKey = "Battle.ToastNotification.NeedToReload.Message";

        public ReloadNotification(IWeaponModel weapon)
        {
            var weaponName = LanguageManager.Instance.GetTextValue(weapon.NameLocalizationKey);
            var message = LanguageManager.Instance.GetTextValue(MessageKey);

            // The weapon's localized name fills {0}. If the message lookup returns null, the toast
            // shows the raw key instead.
            Text = message != null ? string.Format(message, weaponName) : MessageKey;
            IconPath = "UI/Battle/indicator_reload_small";
            Color = new Color32(255, 68, 54, 255);
            CompareType = CompareType.None;
        }
    }
}
