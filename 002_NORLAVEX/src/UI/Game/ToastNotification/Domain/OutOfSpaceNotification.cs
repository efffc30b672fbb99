/*
 * Alert toast for a full backpack, showing the given backpack's icon under an exclamation overlay,
 * with the localized out-of-space text.
 */
using Design.Model.Entity;
using SmartLocalization;
using UnityEngine;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    public class OutOfSpaceNotification : ToastNotification
    {
        private const string MessageKey = "Battle.ToastNotification.OutOfSpace.Message";

        public OutOfSpaceNotification(Backpack backpack)
        {
            Text = LanguageManager.Instance.GetTextValue(MessageKey);
            IconPath = "UI/IconsContent/IconsBackPack/" + backpack.AssetName;
            Color = new Color32(255, 68, 54, 255);
            CompareType = CompareType.None;

            // Uses the same overlay path and vectors as the other backpack alerts, so they render
            // alike.
            OverlayIcon = new OverlayIcon("UI/Battle/icon_exclamation", Vector2.zero, new Vector2(0.7f, 0.7f));
        }
    }
}
