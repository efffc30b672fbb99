using UnityEngine;

namespace NORLAVEX.UI.Game
{
    /// <summary>
    /// Spectator count badge of one player; Init binds it to the player id.
    /// </summary>
    public interface ISpectatorCounter
    {
        Transform Transform { get; }

        void Init(int playerId, bool isPlayer);
    }
}
