/*
 * Turns stick input into rigidbody motion for the local unit. ApplyRigidbody and ApplyMech supply
 * the body and the unit, and until both are set the fixed steps do nothing. Enable subscribes to
 * the strategy's throttle, fixed-step and restore events; Disable removes the same subscriptions
 * and stops the body.
 */
using System;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Unit.ControlHandler;
using UnityEngine;

namespace NORLAVEX.Controls
{
    /// <summary>
    /// Walks the unit by the move stick: on each fixed step the rigidbody gets the stick direction
    /// (up is world +z) times Speed, the unit's move speed as it is at that step, and the move
    /// transform turns to face it. A restore request puts the unit straight onto the given position.
    /// </summary>
    public sealed class LegControlHandler : IControlHandler
    {
        private readonly IControlAxisStrategy _strategy;
        private Rigidbody _rigidbody;
        private IUnitController _unit;
        private Vector3 _direction;
        private bool _enabled;

        public LegControlHandler(IControlAxisStrategy strategy)
        {
            _strategy = strategy;
        }

        /// <summary>
        /// Both accessors need ApplyMech first; with no unit they throw NullReferenceException. The
        /// setter writes the base value, while the getter reads Value.
        /// </summary>
        public float Speed
        {
            get { return _unit.Model.MoveSpeed.Value; }
            set { _unit.Model.MoveSpeed.SetBaseValue(value); }
        }

        public void ApplyRigidbody(Rigidbody rigidbody)
        {
            _rigidbody = rigidbody;
        }

        public void ApplyMech(IUnitController unitController)
        {
            _unit = unitController;
        }

        public void Enable()
        {
            // The guard keeps a second Enable from subscribing the handlers twice.
            if (_enabled)
            {
                return;
            }

            _enabled = true;
            _strategy.ThrottleEvent += OnThrottle;
            _strategy.FixedUpdate += OnFixedUpdate;
            _strategy.RestorePositionEvent += OnRestorePosition;
        }

        public void Disable()
        {
            if (!_enabled)
            {
                return;
            }

            _enabled = false;
            _strategy.ThrottleEvent -= OnThrottle;
            _strategy.FixedUpdate -= OnFixedUpdate;
            _strategy.RestorePositionEvent -= OnRestorePosition;
            // The direction is cleared so that a later Enable does not resume the last stick value
            // before new throttle arrives.
            _direction = Vector3.zero;
            if (_rigidbody != null)
            {
                _rigidbody.velocity = Vector3.zero;
            }
        }

        public void Dispose()
        {
            Disable();
        }

        private void OnThrottle(float vertical, float horizontal)
        {
            _direction = new Vector3(horizontal, 0f, vertical);
            // Input longer than 1 is cut to length 1 and shorter input is kept: (0.6, 0.8) stays,
            // (1, 1) becomes about (0.71, 0.71), so a diagonal is no faster than a straight push.
            if (_direction.sqrMagnitude > 1f)
            {
                _direction = _direction.normalized;
            }
        }

        private void OnFixedUpdate(float deltaTime)
        {
            // For a dead unit the step returns before touching the velocity, leaving it as it was.
            if (_rigidbody == null || _unit == null || !_unit.Model.IsAlive)
            {
                return;
            }

            _rigidbody.velocity = _direction * Speed;
            // LookRotation needs a non-zero vector; skipping it keeps the last facing while the
            // stick rests.
            if (_direction.sqrMagnitude > 0f)
            {
                _unit.View.MoveTransform.rotation = Quaternion.LookRotation(_direction, Vector3.up);
            }
        }

        private void OnRestorePosition(Vector3 position, float time, Action<bool> callback)
        {
            // Without a unit the callback gets false; otherwise the position is set at once and
            // the callback gets true.
            if (_unit == null)
            {
                callback?.Invoke(false);
                return;
            }

            _unit.View.Transform.position = position;
            callback?.Invoke(true);
        }
    }
}
