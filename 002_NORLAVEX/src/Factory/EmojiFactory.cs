using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Puts the emoji panel of the local player on the battle canvas.
    /// </summary>
    public class EmojiFactory : BaseFactory, IEmojiFactory
    {
        private const string EmojiPanelPath = "UI/EmojiPanel";

        [Inject, UsedImplicitly] private readonly IViewManager _viewManager;

        public void CreateEmojiView()
        {
            Instantiate<GameObject>(EmojiPanelPath, _viewManager.CurrentCanvas.transform);
        }
    }
}
