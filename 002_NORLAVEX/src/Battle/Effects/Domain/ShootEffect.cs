/*
 * A timed effect that pairs a lifetime in Time with a speed multiplier and the RelativeModifier
 * built from that multiplier; ShootEffectHandler attaches the modifier to move speed and takes it
 * off when the lifetime runs out.
 */
using NORLAVEX.Battle.Unit.Attributes;

namespace NORLAVEX.Battle.Effects.Domain
{
	public sealed class ShootEffect : Effect
    {
        public float SpeedMultiplier { get; private set; }
        public RelativeModifier SpeedModifier { get; private set; }

        public ShootEffect(float time, float speedMultiplier)
        {
            Time = time;
            SpeedMultiplier = speedMultiplier;
            SpeedModifier = new RelativeModifier(speedMultiplier);
        }

        public ShootEffect(ShootEffect effect)
        {
            Time = effect.Time;
            SpeedMultiplier = effect.SpeedMultiplier;
            SpeedModifier = new RelativeModifier(SpeedMultiplier);
        }

        /// <summary>
        /// Updates the existing modifier object instead of replacing it, so anything already
        /// holding a reference to it sees the new value.
        /// </summary>
        public void UpdateValue(float time, float modifier)
        {
            // A handler that has already applied this effect copied Time at that moment, so a new
            // time set here does not change its running countdown.
            Time = time;
            SpeedMultiplier = modifier;
            SpeedModifier.Value = modifier;
        }
    }
}
