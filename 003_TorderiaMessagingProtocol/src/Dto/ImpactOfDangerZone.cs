/*
 * Carries no data: all three overrides are empty, so its own overrides add no bytes to the
 * ImpactOf payload.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol.Dto
{
    public class ImpactOfDangerZone : NetObject
    {
        protected override void OnSerialize(TinyNetWriter writer)
        {
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
        }

        protected override void OnClear()
        {
        }
    }
}
