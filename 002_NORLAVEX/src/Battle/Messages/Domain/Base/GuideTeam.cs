/*
 * Message base carrying a 2D position, which is reset to zero when the message is cleared.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain.Base
{
    public abstract class GuideTeam: Message
    {
        public Vector2 Position { get; set; }

        public override void Clear()
        {
            base.Clear();

            Position = Vector2.zero;
        }
    }
}
