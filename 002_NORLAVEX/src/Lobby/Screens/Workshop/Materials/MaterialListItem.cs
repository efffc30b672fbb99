/*
 * List item that shows a material's icon, its rarity, and its owned amount against the stack
 * limit. It plays a select sound on pointer release and shows a border while selected.
 */
#region

using JetBrains.Annotations;
using SolmeVex.Audio;
using NORLAVEX.Core.List;
using NORLAVEX.Factory;
using NORLAVEX.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

#endregion

namespace NORLAVEX.Lobby.Screens.Workshop.Materials
{
    public class MaterialListItem : ListItem<MaterialItemModel>
    {
        [Inject][UsedImplicitly] private IIconFactory _iconFactory;
        [SerializeField][UsedImplicitly] private Image _image;
        [SerializeField][UsedImplicitly] private Transform _selectedBorderTransform;
        [SerializeField][UsedImplicitly] private TextMeshProUGUI _amount;
        [SerializeField][UsedImplicitly] private RarityComponent _rarity;

        public override void OnPointerUp(PointerEventData eventData)
        {
            AudioManager.Play("item_select");
            base.OnPointerUp(eventData);
        }

        public override void SetSelected(bool status)
        {
            base.SetSelected(status);

            // The border is optional; when it is not assigned, only the base selection state
            // changes.
            if (_selectedBorderTransform != null)
            {
                _selectedBorderTransform.gameObject.SetActive(status);
            }
        }

        protected override void OnInit(MaterialItemModel model)
        {
            // The text is set before the null check, so with no material model it reads, for
            // example, "3 / " with an empty limit, and the icon and rarity keep their previous
            // values.
            _amount.text = $"{model.Amount} / {model.MaterialModel?.StackLimit}";

            if (model.MaterialModel == null)
            {
                return;
            }

            _image.sprite = _iconFactory.CreateIcon(IconType.Material, model.MaterialModel.AssetName);
            _rarity.SetRarity(model.MaterialModel.Rarity);
        }
    }
}
