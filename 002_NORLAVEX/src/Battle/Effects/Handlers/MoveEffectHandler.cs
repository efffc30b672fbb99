/*
 * Keeps every active move effect on one unit but applies only the one with the lowest Value to the
 * unit's move speed. Each add or remove of a distinct effect reruns the selection. The selection
 * first detaches the modifier applied last time and then attaches the new minimum, so at most one
 * modifier from this handler sits on the stat at a time. Reset, pause and unpause have no effect
 * here.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Effects.Handlers
{
    public class MoveEffectHandler : EffectHandler<MoveEffect>
    {
        private readonly List<MoveEffect> _effects;
        private MoveEffect _lowerMoveEffect = null;

        public MoveEffectHandler(IUnitController unitController) : base(unitController)
        {
            _effects = new List<MoveEffect>();
        }

        protected override void OnApplyEffect(MoveEffect effect)
        {
            // Duplicates are found by reference, so applying the same effect object twice still
            // leaves one entry and triggers no reselection.
            if (_effects.Contains(effect))
            {
                return;
            }
            _effects.Add(effect);
            EffectChanged();
        }

        protected override void OnRemoveEffect(MoveEffect effect)
        {
            if (!_effects.Contains(effect))
            {
                return;
            }
            _effects.Remove(effect);
            EffectChanged();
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

        private void EffectChanged()
        {
            if (_lowerMoveEffect != null)
            {
                UnitController.Model.MoveSpeed.RemoveModifier(_lowerMoveEffect.Modifier);
                _lowerMoveEffect = null;
            }

            if (_effects.Count == 0)
            {
                return;
            }
            _lowerMoveEffect = _effects[0];
            foreach (var moveEffect in _effects)
            {
                // The strict comparison keeps the earliest effect on ties: for Values 0.8, 0.5 and
                // 0.5, the first 0.5 is chosen.
                if (_lowerMoveEffect.Value > moveEffect.Value)
                {
                    _lowerMoveEffect = moveEffect;
                }
            }
            UnitController.Model.MoveSpeed.AddModifier(_lowerMoveEffect.Modifier);
        }
    }
}
