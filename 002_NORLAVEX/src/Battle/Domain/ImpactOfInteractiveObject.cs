/*
 * Extends the player death impact with the design id of an interactive object.
 */
using NORLAVEX.Battle.Destroyable;

namespace NORLAVEX.Battle.Domain
{
    public class ImpactOfInteractiveObject : ImpactOfPlayer
    {
        public int ObjectDesignId { get; set; }
    }
}
