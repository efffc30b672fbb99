/*
 * Groups a killed unit's controller with the impact type and the death-impact details behind that
 * death.
 */
using Torderia.Messaging.Protocol.Dto.Enums;
using NORLAVEX.Battle.Destroyable;

namespace NORLAVEX.Battle.Domain
{
    public class PlayerKilledModel
    {
        public IDestroyableController Victim { get; set; }
        public ImpactType ImpactType { get; set; }
        public IImpactOfDeath ImpactOfDeath { get; set; }
    }
}
