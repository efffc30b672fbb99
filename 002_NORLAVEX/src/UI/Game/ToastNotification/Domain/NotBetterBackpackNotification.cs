/*
 * Alert toast built from a backpack found in the scene. It shows the localized not-better-backpack
 * text and that backpack's icon, with an exclamation overlay on top.
 */
using Design.Model.Entity;
using SmartLocalization;
using UnityEngine;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public class NotBetterBackpackNotification : ToastNotification
    {
        private const string MessageKey = "Battle.ToastNotification.NotBetterBackpack.Message";

        public NotBetterBackpackNotification(Backpack sceneBackpack)
        {
            Text = LanguageManager.Instance.GetTextValue(MessageKey);
            IconPath = "UI/IconsContent/IconsBackPack/" + sceneBackpack.AssetName;
            Color = new Color32(255, 68, 54, 255);
            CompareType = CompareType.None;

            // The overlay arguments are the zero vector and (0.7, 0.7), the same values the other
            // backpack alerts use.
            OverlayIcon = new OverlayIcon("UI/Battle/icon_exclamation", Vector2.zero, new Vector2(0.7f, 0.7f));
        }
    }
}
