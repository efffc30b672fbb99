using UnityEngine;

namespace NORLAVEX.Battle.Controls.View.Emojis
{
    /// <summary>
    /// One emoji and the picture shown for it.
    /// </summary>
    public class Emoji
    {
        public Sprite Sprite { get; set; }
    }
}
