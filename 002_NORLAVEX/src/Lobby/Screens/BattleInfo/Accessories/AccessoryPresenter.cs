/*
 * Window presenter for one accessory's icon, name and localized description. BindComponents finds
 * the child components by path, so it must run before ApplyModel, which fills them in.
 */
using Design.Model.Entity;
using Design.Model.Enums;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using TMPro;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Accessories
{
    public sealed class AccessoryPresenter : WindowPresenter
    {
        [Inject, UsedImplicitly]
        private IIconFactory _iconFactory;

        private TextMeshProUGUI _name;
        private TextMeshProUGUI _description;
        private Image _icon;

        public override void BindComponents()
        {
            base.BindComponents();
            // The child paths are relative to the window, and the icon is the Image under
            // "Accessory".
            this.BindComponent("Name", out _name);
            this.BindComponent("Description", out _description);
            this.BindComponent("Accessory/Image", out _icon);
        }

        public void ApplyModel(AccessoryObject accessoryObject)
        {
            _icon.sprite = _iconFactory.CreateIcon(IconType.Accessory, accessoryObject.AssetName);
            _name.text = SmartLocalization.LanguageManager.Instance.GetTextValue(accessoryObject.GetLocalizationField());
            // The description uses the Description localization field, while the name uses the
            // default field.
            _description.text = SmartLocalization.LanguageManager.Instance.GetTextValue(accessoryObject.GetLocalizationField(LocalizationField.Description));
        }
    }
}
