using System.Collections.Generic;

namespace NORLAVEX.Battle.Controls.View.Emojis
{
    /// <summary>
    /// The emojis players can show, by emoji id.
    /// </summary>
    public class EmojiConfig
    {
        public Dictionary<int, Emoji> Emojis { get; } = new Dictionary<int, Emoji>();
    }
}
