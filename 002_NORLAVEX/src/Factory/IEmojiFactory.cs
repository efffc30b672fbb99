namespace NORLAVEX.Factory
{
    /// <summary>
    /// Makes the emoji picker of the local player.
    /// </summary>
    public interface IEmojiFactory
    {
        void CreateEmojiView();
    }
}
