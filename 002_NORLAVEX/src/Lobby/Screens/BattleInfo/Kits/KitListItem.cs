/*
 * Renders one KitModel row. Steam kits use the steam kit icon type and every other kind uses the
 * medical kit icon. The icon comes from the icon factory by the kit's asset name, and the label is
 * the localized name. The selection marker follows the flag passed to SetSelected.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Factory;
using Torderia.Messaging.Protocol.Dto.Enums;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Kits
{
    /// <summary>
    /// One kit row showing its icon and localized name, with a marker shown while selected.
    /// </summary>
    public sealed class KitListItem : ListItem<KitModel>
    {
        [Inject, UsedImplicitly]
        private IIconFactory _iconFactory;

        [SerializeField, UsedImplicitly] private Image _image;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _name;
        [SerializeField, UsedImplicitly] private GameObject _selectedSprite;

        public override void SetSelected(bool status)
        {
            base.SetSelected(status);
            _selectedSprite.SetActive(status);
        }

        protected override void OnInit(KitModel model)
        {
            // Only Steam is tested, so a kit of any other kind, including one that is neither
            // steam nor medical, gets the medical icon.
            var iconType = model.Type == KitType.Steam ? IconType.SteamKit : IconType.MedicalKit;
            _image.sprite = _iconFactory.CreateIcon(iconType, model.Kit.AssetName);
            _name.text = SmartLocalization.LanguageManager.Instance.GetTextValue(model.Kit.GetLocalizationField());
        }
    }
}
