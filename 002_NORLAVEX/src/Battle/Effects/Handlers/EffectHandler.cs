/*
 * Generic base that casts the untyped IEffectHandler calls down to T and tracks which effect
 * instances are applied. Reapplying an instance already in the list adds no second entry but still
 * runs OnApplyEffect again. Reset, Pause and Unpause leave the list alone, so HasEffect is
 * unchanged by them.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Effects.Handlers
{
    /// <summary>
    /// Base of the per-type handlers: keeps the applied effects (each instance once) so HasEffect
    /// can answer, and forwards every call to the subclass hook.
    /// </summary>
    public abstract class EffectHandler<T> : IEffectHandler where T : class, IEffect
    {
        private readonly List<T> _applied = new List<T>();

        protected EffectHandler(IUnitController unitController)
        {
            UnitController = unitController;
        }

        protected IUnitController UnitController { get; }

        public bool HasEffect => _applied.Count > 0;

        public void ApplyEffect(T effect)
        {
            if (!_applied.Contains(effect))
            {
                _applied.Add(effect);
            }

            OnApplyEffect(effect);
        }

        public void RemoveEffect(T effect)
        {
            // Removing an effect that is not in the list leaves the list as it is, but
            // OnRemoveEffect still runs.
            _applied.Remove(effect);
            OnRemoveEffect(effect);
        }

        void IEffectHandler.ApplyEffect(IEffect effect)
        {
            // This is a hard cast, so an effect of another type throws InvalidCastException; the
            // manager only routes an effect to the handler keyed by its exact type.
            ApplyEffect((T)effect);
        }

        void IEffectHandler.RemoveEffect(IEffect effect)
        {
            RemoveEffect((T)effect);
        }

        public void Reset()
        {
            OnReset();
        }

        public void Pause()
        {
            OnPause();
        }

        public void Unpause()
        {
            OnUnpause();
        }

        public void Update(float deltaTime)
        {
            OnUpdate(deltaTime);
        }

        public virtual void Dispose()
        {
            // Clearing the list makes HasEffect false. The method is virtual, so an override that
            // skips base leaves the list filled.
            _applied.Clear();
        }

        protected abstract void OnApplyEffect(T effect);

        protected abstract void OnRemoveEffect(T effect);

        protected abstract void OnReset();

        protected abstract void OnPause();

        protected abstract void OnUnpause();

        protected virtual void OnUpdate(float deltaTime)
        {
        }
    }
}
