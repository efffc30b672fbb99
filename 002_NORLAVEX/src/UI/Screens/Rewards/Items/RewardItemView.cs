/*
 * Gives every reward item view its amount label and its pop-in animation. BindComponents must run
 * before ApplyModel, since it finds the "Amount" text that ApplyModel writes. ApplyModel fills the
 * amount, then passes the item, cast to T, to OnApplyModel for the subclass's own content.
 */
using DG.Tweening;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.UI.Domain.Rewards;
using TMPro;
using UnityEngine;

namespace NORLAVEX.UI.Screens.Rewards.Items
{
    /// <summary>
    /// Base of the reward item views: the amount in "Amount", the item's own content set by the
    /// subclass.
    /// </summary>
    public abstract class RewardItemView<T> : ViewPresenter, IRewardItemView where T : RewardItem
    {
        private const float ShowTime = 0.3f;

        private TextMeshProUGUI _amountText;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Amount", out _amountText);
        }

        public void ApplyModel(RewardItem rewardItem)
        {
            // An amount of zero or less shows nothing.
            _amountText.text = rewardItem.Amount > 0 ? rewardItem.Amount.ToString() : string.Empty;
            // An item that is not a T throws InvalidCastException here.
            OnApplyModel((T) rewardItem);
        }

        public void Show(float delay)
        {
            // Starting from zero scale makes the view grow from nothing to full size over 0.3
            // seconds.
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, ShowTime).SetDelay(delay);
        }

        public void SetScale(Vector3 scale)
        {
            transform.localScale = scale;
        }

        public void SetPosition(Vector3 position)
        {
            transform.localPosition = position;
        }

        protected virtual void OnApplyModel(T rewardItem)
        {
        }
    }
}
