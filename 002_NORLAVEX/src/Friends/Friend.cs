using UniRx;

namespace NORLAVEX.Friends
{
    /// <summary>
    /// A friend of the player as the friends list shows it; the list updates it in place.
    /// </summary>
    public class Friend
    {
        public enum OnlineStatus
        {
            Offline,
            InLobby,
            InSquad,
            InBattle
        }

        public ReactiveProperty<string> Id { get; } = new ReactiveProperty<string>();

        public ReactiveProperty<string> Nickname { get; } = new ReactiveProperty<string>();

        public ReactiveProperty<int> Level { get; } = new ReactiveProperty<int>();

        public ReactiveProperty<OnlineStatus> Status { get; } = new ReactiveProperty<OnlineStatus>();
    }
}
