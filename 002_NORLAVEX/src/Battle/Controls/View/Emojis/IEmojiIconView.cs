namespace NORLAVEX.Battle.Controls.View.Emojis
{
    /// <summary>
    /// Shows an emoji over a unit by its id.
    /// </summary>
    public interface IEmojiIconView
    {
        void ShowEmoji(int emojiId);
    }
}
