using JetBrains.Annotations;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Factory;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Battle.Controls.View.Emojis
{
    /// <summary>
    /// The local player's emoji picker: one button per emoji, its id being its place and its
    /// picture the emoji icon the button is named after. A tap asks the server to show that emoji;
    /// each emoji a player shows appears over that player's unit.
    /// </summary>
    public class EmojiPanel : MonoBehaviour
    {
        [Inject, UsedImplicitly] private readonly IMessageNotifier _messageNotifier;
        [Inject, UsedImplicitly] private readonly IMessageSubscriber _messageSubscriber;
        [Inject, UsedImplicitly] private readonly UnitIdMapper _unitIdMapper;
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;

        [SerializeField, UsedImplicitly] private Button[] _emojis;

        /// <summary>
        /// The emojis by id, as the icons over the units show them.
        /// </summary>
        public EmojiConfig CreateConfig(IIconFactory iconFactory)
        {
            var config = new EmojiConfig();
            for (var id = 0; id < _emojis.Length; id++)
            {
                config.Emojis[id] = new Emoji {Sprite = iconFactory.CreateIcon(IconType.Emoji, _emojis[id].name)};
            }

            return config;
        }

        private void Start()
        {
            var config = CreateConfig(_iconFactory);
            for (var id = 0; id < _emojis.Length; id++)
            {
                var emojiId = id;
                _emojis[id].image.sprite = config.Emojis[id].Sprite;
                _emojis[id].onClick.AddListener(() => OnEmojiClick(emojiId));
            }

            _messageSubscriber.Subscribe<ShowEmojiSync>(OnShowEmoji);
        }

        private void OnDestroy()
        {
            _messageSubscriber.Unsubscribe<ShowEmojiSync>(OnShowEmoji);
        }

        private void OnEmojiClick(int emojiId)
        {
            var message = _messageNotifier.GetMessage<ShowEmojiNotify>();
            message.EmojiId = emojiId;
            _messageNotifier.Send(message);
        }

        private void OnShowEmoji(ShowEmojiSync message)
        {
            _unitIdMapper.GetItem(message.PlayerId)?.View.EmojiIconPresenter?.ShowEmoji(message.EmojiId);
        }
    }
}
