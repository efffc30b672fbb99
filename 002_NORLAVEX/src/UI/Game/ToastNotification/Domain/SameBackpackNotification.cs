/*
 * Alert toast for the same-backpack case, using the scene backpack's icon, the localized message
 * and an exclamation overlay.
 */
using Design.Model.Entity;
using SmartLocalization;
using UnityEngine;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public class SameBackpackNotification : ToastNotification
    {
        private const string MessageKey = "Battle.ToastNotification.SameBackpack.Message";

        public SameBackpackNotification(Backpack sceneBackpack)
        {
            // No format arguments are applied, so the localized text is shown as it is.
            Text = LanguageManager.Instance.GetTextValue(MessageKey);
            IconPath = "UI/IconsContent/IconsBackPack/" + sceneBackpack.AssetName;
            Color = new Color32(255, 68, 54, 255);
            CompareType = CompareType.None;

            OverlayIcon = new OverlayIcon("UI/Battle/icon_exclamation", Vector2.zero, new Vector2(0.7f, 0.7f));
        }
    }
}
