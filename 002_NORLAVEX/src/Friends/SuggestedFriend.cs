using UniRx;
using Zenject;

namespace NORLAVEX.Friends
{
    /// <summary>
    /// A character offered to the player as a possible friend (a search hit or a server
    /// suggestion). Pooled: the friend service spawns them for a reply and despawns them after.
    /// </summary>
    public class SuggestedFriend
    {
        public class Pool : MemoryPool<SuggestedFriend>
        {
        }

        public ReactiveProperty<string> Id { get; } = new ReactiveProperty<string>();

        public ReactiveProperty<string> Nickname { get; } = new ReactiveProperty<string>();

        public ReactiveProperty<int> Level { get; } = new ReactiveProperty<int>();
    }
}
