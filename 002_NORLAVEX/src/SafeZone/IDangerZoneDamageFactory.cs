/*
 * Returns a DangerZoneDamageParticle from each GetParticle call.
 */
namespace NORLAVEX.SafeZone
{
    public interface IDangerZoneDamageFactory
    {
        DangerZoneDamageParticle GetParticle();
    }
}
