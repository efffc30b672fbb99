/*
 * Alert toast that names a weapon with no ammo and shows the icon of that weapon's ammo type.
 */
using Design.Model.Entity;
using SmartLocalization;
using UnityEngine;
using NORLAVEX.Battle.Weapon;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public sealed class OutOfAmmoNotification : ToastNotification
    {
        private const string MessageKey = "Battle.ToastNotification.OutOfAmmo.Message";

        public OutOfAmmoNotification(IWeaponModel weapon)
        {
            var message = LanguageManager.Instance.GetTextValue(MessageKey);
            var weaponName = LanguageManager.Instance.GetTextValue(weapon.NameLocalizationKey);

            // The weapon's localized name is passed as the single format argument. If the message
            // lookup returns null, the raw key is shown instead, so the toast still has text.
            Text = message != null ? string.Format(message, weaponName) : MessageKey;
            IconPath = "UI/IconsContent/IconsAmmo/" + weapon.Ammo.Model.AssetName;
            Color = new Color32(255, 68, 54, 255);
            CompareType = CompareType.None;
        }
    }
}
