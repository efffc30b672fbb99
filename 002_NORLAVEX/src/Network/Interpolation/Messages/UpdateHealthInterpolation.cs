using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Messages.Domain;
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Network.Interpolation.Messages
{
    /// <summary>
    /// A target's health after a hit by the local player, stamped with the server's time, for the
    /// health shown to move towards.
    /// </summary>
    public sealed class UpdateHealthInterpolation : Message, IMessageSync, ISyncId
    {
        public IDestroyableController Target { get; set; }
        public int Health { get; set; }
        public int PlayerId { get; set; }

        public override void Clear()
        {
            base.Clear();
            Target = null;
            Health = -1;
            PlayerId = -1;
        }
    }
}
