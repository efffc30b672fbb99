using UniRx;
using Zenject;

namespace NORLAVEX.Friends
{
    /// <summary>
    /// A suggested friend found through the player's Facebook friends, with the Facebook id and
    /// name.
    /// </summary>
    public class SuggestedFacebookFriend : SuggestedFriend
    {
        public new class Pool : MemoryPool<SuggestedFacebookFriend>
        {
        }

        public ReactiveProperty<string> FacebookId { get; } = new ReactiveProperty<string>();

        public ReactiveProperty<string> FacebookName { get; } = new ReactiveProperty<string>();
    }
}
