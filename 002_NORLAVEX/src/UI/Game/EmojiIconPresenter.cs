/*
 * Shows an emoji over a player by looking its id up in a config and playing a show animation.
 * ApplyEmojiConfig must be called first, and until then every ShowEmoji call is ignored. OnAwake
 * creates the composite disposable and OnDestroy disposes it.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Controls.View.Emojis;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using UniRx;
using UnityEngine;
using Zenject;
using UnityEngine.UI;

namespace NORLAVEX.UI.Game {
    public sealed class EmojiIconPresenter : ViewPresenter, IEmojiIconView {

        [SerializeField, UsedImplicitly] private Image _icon;
        [SerializeField, UsedImplicitly] private Animator _animator;

        [Inject, UsedImplicitly]
        private IIconFactory _iconFactory;

        private EmojiConfig _emojiConfig;
        private CompositeDisposable _disposable;
        private int _showEmojiId;

        
        public void ApplyEmojiConfig(EmojiConfig emojiConfig) {
            _emojiConfig = emojiConfig;
        }

        protected override void OnAwake() {
            _disposable = new CompositeDisposable();
            _showEmojiId = Animator.StringToHash("ShowEmoji");
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            _disposable?.Dispose();
        }

        public void ShowEmoji(int emojiId) {
            // An id of -1 is skipped outright, and an id missing from the config leaves the icon
            // and animation unchanged.
            if (_emojiConfig == null || emojiId == -1) return;
            Emoji emoji = null;
            _emojiConfig.Emojis.TryGetValue(emojiId, out emoji);
            
            if (emoji != null) {
                _icon.sprite = emoji.Sprite;
                _animator.SetTrigger(_showEmojiId);
            }
        } 
    }
}
