using Design.Model.Entity;
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Factory;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Weapons
{
    /// <summary>
    /// One row of the battle-info weapon list, pooled by WeaponItemPool: the weapon's icon and
    /// localized name, with a marker shown while selected.
    /// </summary>
    public class WeaponListItem : ListItem<Weapon>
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

        protected override void OnInit(Weapon model)
        {
            _image.sprite = _iconFactory.CreateIcon(IconType.Weapon, model.AssetName);
            _name.text = SmartLocalization.LanguageManager.Instance.GetTextValue(model.GetLocalizationField());
        }
    }
}
