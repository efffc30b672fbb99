/*
 * Routes each effect to the handler keyed by its exact runtime type, so an effect of a subclass of
 * MoveEffect would find no handler. Apply and remove use the effect object's type, while reset,
 * pause, unpause and HasEffect take a Type directly; a null effect does nothing. Update and
 * Dispose reach every handler in the map.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Effects.Handlers;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Effects
{
    /// <summary>
    /// One unit's handlers for move, shoot and stealth effects; an effect of a type with no
    /// handler (heal, boost, progress) is ignored.
    /// </summary>
    public class EffectHandlerManager : IEffectHandlerManager
    {
        private readonly Dictionary<Type, IEffectHandler> _handlers;

        public EffectHandlerManager(IUnitController unitController, IMessageNotifier messageNotifier)
        {
            // All three handlers share this unit's controller, and only the stealth handler also
            // gets the message notifier.
            _handlers = new Dictionary<Type, IEffectHandler>
            {
                {typeof(MoveEffect), new MoveEffectHandler(unitController)},
                {typeof(ShootEffect), new ShootEffectHandler(unitController)},
                {typeof(StealthEffect), new StealthEffectHandler(unitController, messageNotifier)}
            };
        }

        public void ApplyEffect(IEffect effect)
        {
            if (effect != null && _handlers.TryGetValue(effect.GetType(), out var handler))
            {
                handler.ApplyEffect(effect);
            }
        }

        public void RemoveEffect(IEffect effect)
        {
            if (effect != null && _handlers.TryGetValue(effect.GetType(), out var handler))
            {
                handler.RemoveEffect(effect);
            }
        }

        public void ResetEffect(Type type)
        {
            if (_handlers.TryGetValue(type, out var handler))
            {
                handler.Reset();
            }
        }

        public void PauseEffect(Type type)
        {
            if (_handlers.TryGetValue(type, out var handler))
            {
                handler.Pause();
            }
        }

        public void UnpauseEffect(Type type)
        {
            if (_handlers.TryGetValue(type, out var handler))
            {
                handler.Unpause();
            }
        }

        public bool HasEffect(Type type)
        {
            // Returns false both when the type has no handler and when its handler holds no
            // applied effect.
            return _handlers.TryGetValue(type, out var handler) && handler.HasEffect;
        }

        /// <summary>
        /// Every handler is ticked with the same delta, whether or not it currently holds an
        /// effect.
        /// </summary>
        public void Update(float deltaTime)
        {
            foreach (var handler in _handlers.Values)
            {
                handler.Update(deltaTime);
            }
        }

        public void Dispose()
        {
            foreach (var handler in _handlers.Values)
            {
                handler.Dispose();
            }
        }
    }
}
