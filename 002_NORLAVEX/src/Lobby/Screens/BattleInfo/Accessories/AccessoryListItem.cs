/*
 * List row for one accessory. OnInit shows the icon that the icon factory builds from the asset
 * name, plus the localized name. SetSelected updates the base selection state and shows or hides
 * the highlight object.
 */
using Design.Model.Entity;
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Accessories
{
    public sealed class AccessoryListItem : ListItem<AccessoryObject>
    {
        [Inject, UsedImplicitly]
        private IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly]
        private IIconFactory _iconFactory;

        [SerializeField, UsedImplicitly] private Image _image;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _name;
        [SerializeField, UsedImplicitly] private GameObject _selectedSprite;

        public override void SetSelected(bool status)
        {
            // The base selection state is updated before the highlight object is toggled.
            base.SetSelected(status);
            _selectedSprite.SetActive(status);
        }

        protected override void OnInit(AccessoryObject model)
        {
            _image.sprite = _iconFactory.CreateIcon(IconType.Accessory, model.AssetName);
            _name.text = SmartLocalization.LanguageManager.Instance.GetTextValue(model.GetLocalizationField());
        }
    }
}
