using System;
using NORLAVEX.Battle.Targets.Pointers.Domain;
using UnityEngine;

namespace NORLAVEX.Battle.Targets.Pointers.Rules
{
    /// <summary>
    /// Enhanced aim that narrows the cone from the weapon angle to the pointer's target angle.
    /// </summary>
    public class AccuracyPointerRule : BasePointerRule
    {
        private readonly AccuracyPointer _pointer;

        public AccuracyPointerRule(AccuracyPointer pointer) : base(pointer)
        {
            _pointer = pointer;
        }

        public override void Do(Action onCompleteAction)
        {
            Fill(onCompleteAction);
        }

        protected override void Apply(float progress)
        {
            Conus.Angle = Mathf.Lerp(_pointer.Angle, _pointer.TargetAngle, progress);
        }
    }
}
