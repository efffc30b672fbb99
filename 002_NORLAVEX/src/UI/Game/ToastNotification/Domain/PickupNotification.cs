/*
 * Shared base for item pickup toasts. Subclasses pass in an entity and an icon path, and the
 * constructor formats the localized pickup message with the entity's localized name.
 */
using Design.Model.Base;
using Design.Model.Enums;
using SmartLocalization;
using UnityEngine;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public abstract class PickupNotification : ToastNotification
    {
        private const string PickupMessageKey = "Battle.ToastNotification.Pickup.Message";

        /// <summary>
        /// Leaves every property at its ToastNotification default, so Text and IconPath stay null.
        /// </summary>
        protected PickupNotification()
        {

        }

        /// <summary>
        /// Sets CompareType to None by default.
        /// </summary>
        protected PickupNotification(LocalizedEntity entity, string iconPath)
            : this(entity, iconPath, CompareType.None)
        {
        }

        protected PickupNotification(LocalizedEntity entity, string iconPath, CompareType compareType)
        {
            var localizationField = entity.GetLocalizationField(LocalizationField.Name);
            var entityName = LanguageManager.Instance.GetTextValue(localizationField);

            var message = LanguageManager.Instance.GetTextValue(PickupMessageKey);

            // The localized entity name fills {0}. If the pickup message lookup returns null, the
            // raw key is shown instead.
            Text = message != null ? string.Format(message, entityName) : PickupMessageKey;
            IconPath = iconPath;
            Color = new Color32(220, 214, 195, 255);
            CompareType = compareType;
        }

    }
}
