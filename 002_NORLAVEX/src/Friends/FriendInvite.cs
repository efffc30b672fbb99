using System;
using Zenject;

namespace NORLAVEX.Friends
{
    /// <summary>
    /// An open friend invite. Name and Level are the sender's, filled in for received invites.
    /// Invites are pooled: the friend service spawns them for each status reply.
    /// </summary>
    public class FriendInvite
    {
        public class Pool : MemoryPool<FriendInvite>
        {
        }

        public string Id { get; set; }

        public string SenderId { get; set; }

        public string RecipientId { get; set; }

        public DateTime Deadline { get; set; }

        public string Name { get; set; }

        public int Level { get; set; }
    }
}
