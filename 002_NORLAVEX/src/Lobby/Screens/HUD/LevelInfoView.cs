/*
 * Turns a total XP value into a level number, the XP within that level and a progress bar, using
 * the design level-up table. BindComponents sets AnimationTime to 1 s, so animated updates count
 * XP up over one second. During an animated update, a level change makes the level text pop.
 */
namespace NORLAVEX.Lobby.Screens.HUD {
    using Core.Ui;
    using DesignModel;
    using DG.Tweening;
    using TMPro;
    using UnityEngine;
    using Zenject;
    using Design.Model.Extensions;

    public sealed class LevelInfoView : AnimatedInfoView {
        private ProgressBar     _levelProgressBar;
        private TextMeshProUGUI _levelXpText;
        private TextMeshProUGUI _levelText;
        [Inject] private IDesignSnapshot _designSnapshot;

        private int _currentLevel;

        public override void BindComponents() {
            base.BindComponents();
            BindComponent("ProgressBar", out _levelProgressBar);
            BindComponent("TotalValue",  out _levelXpText);
            BindComponent("Value",       out _levelText);
            AnimationTime = 1f;
        }

        protected override void OnUpdateValue(int value, bool animated) {
            var currentLevelup = _designSnapshot.Levelups.GetLevelupByXp(value);
            var nextLevelup    = _designSnapshot.Levelups.Find(l => l.Level == currentLevelup.Level + 1);
            // Example: 150 XP, with the current level starting at 100 and the next at 250, gives
            // 50 of 150, shown as "XP 50/150 ".
            var currentValue   = value - currentLevelup.AccumulativeXp;
            var maxLimitValue  = currentLevelup.AccumulativeXp;
            if (nextLevelup != null) {
                maxLimitValue = nextLevelup.AccumulativeXp - currentLevelup.AccumulativeXp;
            }
            _levelXpText.text = nextLevelup != null ? $"XP {currentValue}/{maxLimitValue} " : "MAX";
            _levelProgressBar.SetMaxLimitValue(maxLimitValue);
            // At the top level, the text reads MAX and the bar is filled to its limit.
            _levelProgressBar.SetValue(nextLevelup == null ? maxLimitValue : currentValue);
            var newLevel = currentLevelup?.Level ?? 1;
            _levelText.text = newLevel.ToString();
            // _currentLevel starts at 0, so the first call records any non-zero level. The scale
            // pop runs only when the level changes during an animated update.
            if (newLevel == _currentLevel) {
                return;
            }
            _currentLevel = newLevel;

            if (!animated) {
                return;
            }
            _levelText.DOKill();
            _levelText.rectTransform.localScale = Vector3.one * 3;
            _levelText.rectTransform.DOScale(Vector3.one, AnimationTime);
        }
    }
}
