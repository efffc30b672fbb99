/*
 * Routes effect operations for each unit to that unit's own handler manager, which is created the
 * first time an effect is applied to the unit. Only ApplyEffect creates entries, so remove, reset,
 * pause and unpause calls for a unit that never received an effect do nothing, and HasEffect
 * returns false. Each update from the injected subscriber passes the frame delta to every handler
 * manager. Dispose disposes each handler manager and detaches from the update event.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Unit;
using Zenject;

namespace NORLAVEX.Battle.Effects
{
    public class EffectManager : IEffectManager, IDisposable
    {
        /// <summary>
        /// Set by field injection after construction rather than in the constructor, and read only
        /// when ApplyEffect creates a new handler manager.
        /// </summary>
        [Inject, UsedImplicitly]
        private readonly IMessageNotifier _messageNotifier;
        
        private readonly NORLAVEX.Core.IUpdateSubscriber _updateSubscriber;
        /// <summary>
        /// Keyed by unit controller reference, and entries are never removed, so a unit's handler
        /// manager lives until Dispose.
        /// </summary>
        private readonly Dictionary<IUnitController, IEffectHandlerManager> _effectHandlers;

        public EffectManager(NORLAVEX.Core.IUpdateSubscriber updateSubscriber)
        {
            _updateSubscriber = updateSubscriber;
            // Subscribed here and detached only in Dispose, so until Dispose runs the subscriber's
            // event keeps a reference to this manager and keeps calling OnUpdate.
            _updateSubscriber.UpdateEvent += OnUpdate;
            _effectHandlers = new Dictionary<IUnitController, IEffectHandlerManager>();
        }

        public virtual void Dispose()
        {
            foreach (var effectHandler in _effectHandlers.Values)
            {
                effectHandler.Dispose();
            }
            _updateSubscriber.UpdateEvent -= OnUpdate;
        }

        public void ApplyEffect<TModel>(IUnitController unitController, TModel effect) where TModel : Domain.IEffect
        {
            if (!_effectHandlers.TryGetValue(unitController, out IEffectHandlerManager effectHandler))
            {
                effectHandler = new EffectHandlerManager(unitController, _messageNotifier);
                _effectHandlers[unitController] = effectHandler;
            }
            effectHandler.ApplyEffect(effect);
        }

        public void RemoveEffect<TModel>(IUnitController unitController, TModel effect) where TModel : Domain.IEffect
        {
            if (_effectHandlers.TryGetValue(unitController, out IEffectHandlerManager effectHandler))
            {
                effectHandler.RemoveEffect(effect);
            }
        }

        public void ResetEffect(IUnitController unitController, Type type)
        {
            if (_effectHandlers.TryGetValue(unitController, out IEffectHandlerManager effectHandler))
            {
                effectHandler.ResetEffect(type);
            }
        }

        public void PauseEffect(IUnitController unitController, Type type)
        {
            if (_effectHandlers.TryGetValue(unitController, out IEffectHandlerManager effectHandler))
            {
                effectHandler.PauseEffect(type);
            }
        }

        public void UnpauseEffect(IUnitController unitController, Type type)
        {
            if (_effectHandlers.TryGetValue(unitController, out IEffectHandlerManager effectHandler))
            {
                effectHandler.UnpauseEffect(type);
            }
        }

        public bool HasEffect(IUnitController unitController, Type type)
        {
            return _effectHandlers.TryGetValue(unitController, out IEffectHandlerManager effectHandler) && effectHandler.HasEffect(type);
        }

        private void OnUpdate(float deltaTime)
        {
            foreach (var effectHandler in _effectHandlers)
            {
                // Adding a new unit's entry while this loop runs makes the dictionary enumerator
                // throw, so ApplyEffect for a unit without a handler must not be triggered from
                // inside a handler update.
                effectHandler.Value.Update(deltaTime);
            }
        }
    }
}
