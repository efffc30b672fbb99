using NORLAVEX.UI.Game;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Makes the emoji picker of the local player and the emoji icons over the units.
    /// </summary>
    public interface IEmojiFactory
    {
        void CreateEmojiView();

        EmojiIconPresenter CreateEmojiIcon();
    }
}
