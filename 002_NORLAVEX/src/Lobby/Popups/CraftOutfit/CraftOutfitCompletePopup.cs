/*
 * Presents the popup shown after an outfit is crafted, playing its own open and close sounds. On
 * start it looks up the outfit matching Data.OutfitId in the design snapshot and, when found, sets
 * the outfit icon and localized name. If no outfit matches, the bound image and text are left as
 * they were.
 */
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using Zenject;
using TMPro;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Popups.CraftOutfit
{
    public class CraftOutfitCompletePopup : WindowPresenter<CraftOutfitPopupModel>
    {
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private IIconFactory _iconFactory;

        private Image _image;
        private Image _rarityImage;
        private SmartLocalization.Scripts.uGUI.LocalizedTextMeshPro _materialNameText;

        protected override string OpenSound => "crafting_crafted";
        protected override string CloseSound => "crafting_claim";
        
        public override void BindComponents()
        {
            BindComponent("TexNameItem", out _materialNameText);
            BindComponent("Outfit/Img", out _image);
            BindComponent("Outfit/BgRarity", out _rarityImage); 
        }

        protected override void OnStart()
        {
            base.OnStart();
            var outfit = _designSnapshot.Outfits.FirstOrDefault(i => i.Id == Data.OutfitId);
            if (outfit != null)
            {
                _image.sprite = _iconFactory.CreateIcon(IconType.Outfit, outfit.AssetName);
                _materialNameText.UpdateValue(outfit.GetLocalizationField());
            }
        }
    }
}
