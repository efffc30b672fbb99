/*
 * Base scene object for a destroyable that exposes its root, aim point and info-view container
 * from serialized fields and keeps the model a subclass hands it through ApplyModel. On Dispose it
 * gives the subclass its cleanup step first.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace NORLAVEX.Battle.Destroyable
{
    /// <summary>
    /// Scene object of a destroyable; Dispose runs the subclass hook and destroys the object.
    /// </summary>
    public abstract class DestroyableView : MonoBehaviour, IDestroyableView, IDisposable
    {
        [SerializeField, UsedImplicitly]
        private Transform _target;

        [SerializeField, UsedImplicitly]
        private Transform _targetContainer;

        public Transform Transform => transform;
        public Transform Target => _target;
        public Transform TargetContainer => _targetContainer;

        protected IDestroyableModel DestroyableModel { get; private set; }

        public void Dispose()
        {
            // The hook runs before Destroy, so the subclass detaches from the model before the
            // object is queued for destruction.
            OnDispose();
            Destroy(gameObject);
        }

        protected void ApplyModel(IDestroyableModel model)
        {
            DestroyableModel = model;
        }

        protected abstract void OnDispose();
    }
}
