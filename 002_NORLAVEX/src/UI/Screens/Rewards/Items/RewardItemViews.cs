/*
 * Gives one view class for each reward item type. The xp, soft, hard, tokens and upgrade points
 * views add nothing, so only the base's amount shows. The design item views go through
 * DesignRewardItemView, which also binds "Name" and "Icon", and each one's OnApplyModel picks the
 * entity and icon type that ShowItem draws. ApplyModel calls OnApplyModel after writing the
 * amount, so the name and icon are filled in the same call.
 */
using Design.Model.Base;
using Design.Model.Enums;
using NORLAVEX.Factory;
using NORLAVEX.UI.Domain.Rewards;
using SmartLocalization;
using TMPro;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.UI.Screens.Rewards.Items
{
    /// <summary>
    /// No override, so only the amount is shown.
    /// </summary>
    public sealed class XpRewardItemView : RewardItemView<XpRewardItem>
    {
    }

    public sealed class SoftRewardItemView : RewardItemView<SoftCurrencyRewardItem>
    {
    }

    public sealed class HardRewardItemView : RewardItemView<HardCurrencyRewardItem>
    {
    }

    public sealed class TokensRewardItemView : RewardItemView<TokensRewardItem>
    {
    }

    public sealed class UpgradePointsRewardItemView : RewardItemView<UpgradePointsRewardItem>
    {
    }

    /// <summary>
    /// Base of the views of design items: the item's localized name in "Name" and its icon in
    /// "Icon".
    /// </summary>
    public abstract class DesignRewardItemView<T> : RewardItemView<T> where T : RewardItem
    {
        /// <summary>
        /// Used only by ShowItem to turn an icon type and asset name into a sprite.
        /// </summary>
        [Inject] private IIconFactory _iconFactory;

        private TextMeshProUGUI _nameText;
        private Image _icon;

        /// <summary>
        /// The base binds "Amount" first; then this view's name text and icon.
        /// </summary>
        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Name", out _nameText);
            BindComponent("Icon", out _icon);
        }

        /// <summary>
        /// The name is the localized text of the entity's name field, and the icon is looked up by
        /// type and the entity's asset name.
        /// </summary>
        protected void ShowItem(LocalizedEntity entity, IconType iconType)
        {
            _nameText.text = LanguageManager.Instance.GetTextValue(entity.GetLocalizationField(LocalizationField.Name));
            _icon.sprite = _iconFactory.CreateIcon(iconType, entity.AssetName);
        }
    }

    public sealed class MaterialRewardItemView : DesignRewardItemView<MaterialRewardItem>
    {
        protected override void OnApplyModel(MaterialRewardItem rewardItem)
        {
            ShowItem(rewardItem.Material, IconType.Material);
        }
    }

    public sealed class BlueprintRewardItemView : DesignRewardItemView<BlueprintRewardItem>
    {
        protected override void OnApplyModel(BlueprintRewardItem rewardItem)
        {
            // Blueprints are shown with the outfit icon type.
            ShowItem(rewardItem.Blueprint, IconType.Outfit);
        }
    }

    public sealed class OutfitRewardItemView : DesignRewardItemView<OutfitRewardItem>
    {
        protected override void OnApplyModel(OutfitRewardItem rewardItem)
        {
            // The outfit of the given level supplies the name and icon.
            ShowItem(rewardItem.OutfitLevel.Outfit, IconType.Outfit);
        }
    }

    public sealed class BoosterRewardItemView : DesignRewardItemView<BoosterRewardItem>
    {
        protected override void OnApplyModel(BoosterRewardItem rewardItem)
        {
            ShowItem(rewardItem.Booster, IconType.Booster);
        }
    }
}
