/*
 * A stealth effect whose Time, the delay before the unit hides, defaults to half a second.
 */
namespace NORLAVEX.Battle.Effects.Domain
{
    public class StealthEffect : Effect
    {
        public StealthEffect()
        {
            Time = 0.5f;
        }
    }
}
