/*
 * Applies the speed modifier of at most one shoot effect to a unit's move speed and takes it off
 * once the effect's Time has counted down. A different effect replaces the current one and
 * restarts the countdown from its own Time. Reapplying the current effect neither adds the
 * modifier again nor restarts the timer. Dispose passes any active effect to RemoveEffect before
 * base disposal.
 */
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Effects.Handlers
{
	public sealed class ShootEffectHandler : EffectHandler<ShootEffect>
	{
        private readonly IUnitModel _unitModel;

        private ShootEffect _effect;
        private float _lifeTime;

        public ShootEffectHandler(IUnitController unitController) : base(unitController)
        {
            _unitModel = unitController.Model;
            _lifeTime = 0f;
        }

        public override void Dispose()
        {
            if (_effect != null)
            {
                RemoveEffect(_effect);
            }
            base.Dispose();
        }

        protected override void OnApplyEffect(ShootEffect effect)
        {
            if (_effect == effect)
            {
                return;
            }

            if (_effect != null)
            {
                _unitModel.MoveSpeed.RemoveModifier(_effect.SpeedModifier);
            }
            _effect = effect;
            _unitModel.MoveSpeed.AddModifier(_effect.SpeedModifier);
            _lifeTime = effect.Time;
        }

        protected override void OnRemoveEffect(ShootEffect effect)
        {
            if (_effect == null)
            {
                return;
            }
            // Removes the stored effect's modifier whatever effect is passed, so removing any
            // shoot effect clears the active one.
            _unitModel.MoveSpeed.RemoveModifier(_effect.SpeedModifier);
            _effect = null;
        }

        protected override void OnReset()
        {
        }

        protected override void OnPause()
        {
        }

        protected override void OnUnpause()
        {
        }

        protected override void OnUpdate(float deltaTime)
        {
            if (_effect == null)
            {
                return;
            }

            // With Time 0.5 and 0.25-second frames, the remainder goes to 0.25 and then 0, so the
            // effect is removed on the second update.
            _lifeTime -= deltaTime;
            if (_lifeTime <= 0f)
            {
                RemoveEffect(_effect);
            }
        }
    }
}
