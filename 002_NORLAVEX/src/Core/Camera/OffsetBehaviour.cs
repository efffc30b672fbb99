using System;
using NORLAVEX.Controls;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Core.Camera
{
    /// <summary>
    /// Base of the camera offsets: follows the weapon stick of the applied control strategy and
    /// asks the subclass for the offset each frame. Until a strategy is applied the stick reads
    /// zero.
    /// </summary>
    public abstract class OffsetBehaviour : IOffsetBehaviour
    {
        private IDisposable _weaponPositionSubscription;

        protected Vector2 WeaponPosition { get; private set; }

        public void ApplyStrategy(IControlStrategy controlStrategy)
        {
            _weaponPositionSubscription?.Dispose();
            _weaponPositionSubscription = controlStrategy.WeaponPosition.Subscribe(position => WeaponPosition = position);
        }

        public Vector3 GetOffset()
        {
            return Offset();
        }

        public void Dispose()
        {
            _weaponPositionSubscription?.Dispose();
            _weaponPositionSubscription = null;
            WeaponPosition = Vector2.zero;
        }

        protected abstract Vector3 Offset();
    }
}
