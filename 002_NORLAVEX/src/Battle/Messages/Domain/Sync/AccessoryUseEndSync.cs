/*
 * Sync version of an accessory-use end message that also carries the shooting unit and the
 * accessory used.
 */
using NORLAVEX.Battle.Accessories;
using NORLAVEX.Battle.Messages.Domain.Base;
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class AccessoryUseEndSync : AccessoryUseEnd, IMessageSync
    {
        public IUnitController Shooter { get; set; }

        public IAccessory Accessory { get; set; }
    }
}
