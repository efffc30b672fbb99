using System.Linq;
using UniRx;

namespace NORLAVEX.Friends
{
    /// <summary>
    /// The player's friends and open invites, shared by the friends screens and the friend service.
    /// </summary>
    public class FriendList : IFriendList
    {
        public ReactiveCollection<Friend> Friends { get; } = new ReactiveCollection<Friend>();

        public ReactiveCollection<FriendInvite> IncomingInvites { get; } = new ReactiveCollection<FriendInvite>();

        public ReactiveCollection<FriendInvite> OutgoingInvites { get; } = new ReactiveCollection<FriendInvite>();

        public ReactiveProperty<bool> Initialized { get; } = new ReactiveProperty<bool>();

        public void InsertOrUpdate(string id, string name, int level, Friend.OnlineStatus onlineStatus)
        {
            var friend = Friends.FirstOrDefault(f => f.Id.Value == id) ?? new Friend();
            friend.Id.Value = id;
            friend.Nickname.Value = name;
            friend.Level.Value = level;
            friend.Status.Value = onlineStatus;
            if (!Friends.Contains(friend))
            {
                // Added once filled, so a view that follows the list shows the friend complete.
                Friends.Add(friend);
            }
        }
    }
}
