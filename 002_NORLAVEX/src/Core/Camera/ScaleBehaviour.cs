using System;
using NORLAVEX.Controls;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Core.Camera
{
    /// <summary>
    /// Base of the camera scales: follows the weapon stick of the applied control strategy and
    /// asks the subclass for the extra distance each frame. Until a strategy is applied the stick
    /// reads zero.
    /// </summary>
    public abstract class ScaleBehaviour : IScaleBehaviour
    {
        private IDisposable _weaponPositionSubscription;

        protected Vector2 WeaponPosition { get; private set; }

        public void ApplyStrategy(IControlStrategy controlStrategy)
        {
            _weaponPositionSubscription?.Dispose();
            _weaponPositionSubscription = controlStrategy.WeaponPosition.Subscribe(position => WeaponPosition = position);
        }

        public float GetScale()
        {
            return Scale();
        }

        public void Dispose()
        {
            _weaponPositionSubscription?.Dispose();
            _weaponPositionSubscription = null;
            WeaponPosition = Vector2.zero;
        }

        protected abstract float Scale();
    }
}
