using JetBrains.Annotations;
using NORLAVEX.Battle.Controls.View.Emojis;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.UI.Game;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Puts the emoji panel of the local player on the battle canvas, and makes the emoji icon shown
    /// over a unit, knowing the emojis of the panel.
    /// </summary>
    public class EmojiFactory : BaseFactory, IEmojiFactory
    {
        private const string EmojiPanelPath = "UI/EmojiPanel";
        private const string EmojiIconPath = "UI/EmojiIcon";

        [Inject, UsedImplicitly] private readonly IViewManager _viewManager;
        [Inject, UsedImplicitly] private readonly DiContainer _container;
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;

        private EmojiConfig _emojiConfig;

        public void CreateEmojiView()
        {
            _container.InstantiatePrefabResourceForComponent<EmojiPanel>(EmojiPanelPath, _viewManager.CurrentCanvas.transform);
        }

        public EmojiIconPresenter CreateEmojiIcon()
        {
            if (_emojiConfig == null)
            {
                _emojiConfig = Resources.Load<GameObject>(EmojiPanelPath).GetComponent<EmojiPanel>().CreateConfig(_iconFactory);
            }

            var icon = _container.InstantiatePrefabResourceForComponent<EmojiIconPresenter>(EmojiIconPath);
            icon.ApplyEmojiConfig(_emojiConfig);
            return icon;
        }
    }
}
