using System;
using NORLAVEX.Aim;
using NORLAVEX.Battle.Targets.Pointers.Domain;
using UnityEngine;

namespace NORLAVEX.Battle.Targets.Pointers.Rules
{
    /// <summary>
    /// Shows the weapon's plain cone; a weapon without an enhanced shot completes at once and its
    /// Result stays 0. The enhanced rules fill the cone over the pointer's AimTime instead, with
    /// Result following the fill from 0 to 1.
    /// </summary>
    public class BasePointerRule : IPointerRule
    {
        private readonly IPointer _pointer;

        public BasePointerRule(IPointer pointer)
        {
            _pointer = pointer;
        }

        public float Result { get; private set; }

        protected AimConus Conus { get; private set; }

        public void Init(AimConus conus)
        {
            Conus = conus;
            RestoreDefault();
        }

        public virtual void Do(Action onCompleteAction)
        {
            onCompleteAction?.Invoke();
        }

        public void RestoreDefault()
        {
            Conus.OnUpdateAction = null;
            Conus.OnChangeCompleteAction = null;
            Conus.Angle = _pointer.Angle;
            Conus.Distance = _pointer.Length;
            Conus.FillAmount = 0f;
            Result = 0f;
        }

        /// <summary>
        /// Starts the cone fill; every frame of it sets Result to the elapsed share of AimTime and
        /// lets the rule reshape the cone.
        /// </summary>
        protected void Fill(Action onCompleteAction)
        {
            Conus.OnUpdateAction = elapsed =>
            {
                Result = _pointer.AimTime > 0f ? Mathf.Clamp01(elapsed / _pointer.AimTime) : 1f;
                Apply(Result);
            };
            Conus.OnChangeCompleteAction = () =>
            {
                Result = 1f;
                Apply(Result);
                onCompleteAction?.Invoke();
            };
            Conus.StartChangeFillAmount(_pointer.AimTime);
        }

        protected virtual void Apply(float progress)
        {
        }
    }
}
