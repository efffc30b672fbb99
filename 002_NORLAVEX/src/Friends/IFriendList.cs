using UniRx;

namespace NORLAVEX.Friends
{
    /// <summary>
    /// Global friends list
    /// </summary>
    public interface IFriendList
    {
        /// <summary>
        /// Friends and invites are reactive collections, so views update on add and remove.
        /// </summary>
        ReactiveCollection<Friend> Friends { get; }
        ReactiveCollection<FriendInvite> IncomingInvites { get; }
        ReactiveCollection<FriendInvite> OutgoingInvites { get; }

        /// <summary>
        /// true, if list was fully loaded from the backend
        /// </summary>
        ReactiveProperty<bool> Initialized { get; }

        /// <summary>
        /// Adds new friend or update the existed one
        /// </summary>
        void InsertOrUpdate(string id, string name, int level, Friend.OnlineStatus onlineStatus);
    }
}
