/*
 * Turns a model's death into a destroy notification for listeners, and lets subclasses react to
 * death and clean up. The controller subscribes to the model's DieEvent on construction, and
 * Dispose removes that subscription. OnDestroyEvent fires both on death and on Dispose, so a unit
 * that dies and is later disposed raises it twice.
 */
using System;
using NORLAVEX.Battle.Effects;
using UnityEngine;

namespace NORLAVEX.Battle.Destroyable
{
    public abstract class DestroyableController : IDestroyableController, IDisposable
    {
        public event Action OnDestroyEvent;

        public IDestroyableModel DestroyableModel { get; }
        public IDestroyableView DestroyableView { get; }
        public Vector3 Position => DestroyableView.Transform.position;

        protected DestroyableController(IDestroyableView view, IDestroyableModel model)
        {
            DestroyableModel = model;
            DestroyableView = view;

            DestroyableModel.DieEvent += PlayerDie;
        }

        /// <summary>
        /// Unsubscribes first so a death during cleanup cannot re-enter PlayerDie, then notifies
        /// listeners, then lets the subclass release its own resources.
        /// </summary>
        public void Dispose()
        {
            DestroyableModel.DieEvent -= PlayerDie;
            OnDestroyEvent?.Invoke();
            OnDispose();
        }

        protected void ResetHealth() {
            DestroyableModel.Reset();
        }

        protected abstract void OnDispose();

        protected virtual void OnDied() {
        }
        
        private void PlayerDie() {
            OnDied();
            OnDestroyEvent?.Invoke();
        }
    }
}
