/*
 * List item for a material that a recipe needs, showing its icon, rarity and an amount text chosen
 * by the model's flags.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Factory;
using NORLAVEX.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Materials
{
    public class RequiredMaterialListItem : ListItem<MaterialItemModel>
    {
        [Inject] [UsedImplicitly] private IIconFactory _iconFactory;

        [SerializeField] [UsedImplicitly] private Image _image;
        [SerializeField] [UsedImplicitly] private TextMeshProUGUI _amount;
        [SerializeField] [UsedImplicitly] private RarityComponent _rarity;
        [SerializeField] [UsedImplicitly] private Transform _cornerTransform;

        protected override void OnInit(MaterialItemModel model)
        {
            _image.sprite = _iconFactory.CreateIcon(IconType.Material, model.MaterialModel.AssetName);
            _rarity.SetRarity(model.MaterialModel.Rarity);
            if (model.IsBuy)
            {
                // In buy mode only the shortfall is shown: required 5 and owned 2 gives "3". The
                // corner marker keeps whatever state it had.
                _amount.text = $"{model.RequiredMaterialAmount - model.Amount}";
            }
            else
            {
                if (model.Amount < model.RequiredMaterialAmount)
                {
                    // When the owned amount is short, the owned and required counts get separate
                    // rich-text colors and the corner marker is shown; owned 2 of 5 reads "2/5".
                    _amount.text = $"<color=#FF4436>{model.Amount}<color=#EBEBEB>/{model.RequiredMaterialAmount}";
                    _cornerTransform.gameObject.SetActive(true);
                }
                else
                {
                    _amount.text = $"{model.Amount}/{model.RequiredMaterialAmount}";
                    _cornerTransform.gameObject.SetActive(false);
                }
            }
            
            // Reward mode is checked last, so it overrides either text with the bare amount and
            // hides the corner.
            if (model.IsReward)
            {
                _amount.text = $"{model.Amount}";
                _cornerTransform.gameObject.SetActive(false);
            }
        }
    }
}
