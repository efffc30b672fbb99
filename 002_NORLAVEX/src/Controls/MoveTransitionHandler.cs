/*
 * Applies server-given position and rotation to a remote unit while enabled. Enable and Disable
 * pair the subscription to the strategy's PositionRotationEvent, each guarded by a flag so
 * repeated calls neither add nor remove it twice; Speed is only stored.
 */
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Unit.ControlHandler;
using UnityEngine;

namespace NORLAVEX.Controls
{
    /// <summary>
    /// Moves a unit the server drives: each position and rotation from the strategy is put on the
    /// unit's transform and move transform as it comes.
    /// </summary>
    public sealed class MoveTransitionHandler : IControlHandler
    {
        private readonly IControlTransitionStrategy _strategy;
        private IUnitController _unit;
        private bool _enabled;

        public MoveTransitionHandler(IControlTransitionStrategy strategy)
        {
            _strategy = strategy;
        }

        public float Speed { get; set; }

        /// <summary>
        /// The rigidbody is not kept: positions are written to the transform directly rather than
        /// through physics.
        /// </summary>
        public void ApplyRigidbody(Rigidbody rigidbody)
        {
        }

        public void ApplyMech(IUnitController unitController)
        {
            _unit = unitController;
        }

        public void Enable()
        {
            if (!_enabled)
            {
                _enabled = true;
                _strategy.PositionRotationEvent += OnPositionRotation;
            }
        }

        public void Disable()
        {
            if (_enabled)
            {
                _enabled = false;
                _strategy.PositionRotationEvent -= OnPositionRotation;
            }
        }

        public void Dispose()
        {
            Disable();
        }

        private void OnPositionRotation(Vector3 position, Quaternion rotation)
        {
            // Updates that arrive before ApplyMech are dropped, not queued.
            if (_unit == null)
            {
                return;
            }

            _unit.View.Transform.position = position;
            _unit.View.MoveTransform.rotation = rotation;
        }
    }
}
