/*
 * Fills one cell of the workshop list from its model: OnInit sets the outfit icon through the
 * injected icon factory, the level text and the worn mark, and SetSelected shows the selected mark
 * alongside the selection state kept by the base list item.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Factory;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop
{
    /// <summary>
    /// One outfit of the workshop list: its icon, the level the player has, and marks for worn and
    /// selected.
    /// </summary>
    public class WorkshopListItem : ListItem<WorkshopItemModel>
    {
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;

        [SerializeField, UsedImplicitly] private Image _image;
        [SerializeField, UsedImplicitly] private Image _bgImage;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _levelText;
        [SerializeField, UsedImplicitly] private GameObject _dressedIndicator;
        [SerializeField, UsedImplicitly] private GameObject _selectedIndicator;

        public Image Image => _image;

        public Image BgImage => _bgImage;

        public override void SetSelected(bool status)
        {
            base.SetSelected(status);
            // The mark follows the value passed to the base, so it is visible exactly while the
            // item is selected.
            _selectedIndicator.SetActive(status);
        }

        protected override void OnInit(WorkshopItemModel model)
        {
            // A null blueprint, outfit level or outfit makes this null, and then the sprite is not
            // set at all.
            var outfit = model.Blueprint?.OutfitLevel?.Outfit;
            if (outfit != null)
            {
                _image.sprite = _iconFactory.CreateIcon(IconType.Outfit, outfit.AssetName);
            }

            _levelText.text = model.Level.ToString();
            // The worn mark shows only when an owned outfit model exists and its Dress flag is
            // true, so an outfit that is not owned always shows it hidden.
            _dressedIndicator.SetActive(model.OutfitItemModel != null && model.OutfitItemModel.Dress);
        }
    }
}
