/*
 * Shows a finished craft as a status notification: BindComponents finds the icon and title
 * children by name, and OnApplyModel fills them from the notification's outfit.
 */
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Screens.StatusNotification.Domain;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.StatusNotification.Items
{
    public sealed class CraftedItemView : NotificationItemView<CraftedNotification>
    {
        [Inject] private IIconFactory _iconFactory;

        private Image _iconImage;
        private SmartLocalization.Scripts.uGUI.LocalizedTextMeshPro _localizedText;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Icon", out _iconImage);
            BindComponent("Title", out _localizedText);
        }

        protected override void OnApplyModel(CraftedNotification model)
        {
            base.OnApplyModel(model);
            // The outfit's asset name picks the icon, and its design name is the argument of the
            // crafted title key.
            _iconImage.sprite = _iconFactory.CreateIcon(IconType.Outfit, model.Outfit.AssetName);
            _localizedText.UpdateValue("Lobby.StatusNotification.Crafted.Title", model.Outfit.DesignName);
        }
    }
}
