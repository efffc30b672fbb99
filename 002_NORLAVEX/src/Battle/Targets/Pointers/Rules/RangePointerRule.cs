using System;
using NORLAVEX.Battle.Targets.Pointers.Domain;
using UnityEngine;

namespace NORLAVEX.Battle.Targets.Pointers.Rules
{
    /// <summary>
    /// Enhanced aim that lengthens the cone from the weapon range to the pointer's target length.
    /// </summary>
    public class RangePointerRule : BasePointerRule
    {
        private readonly RangePointer _pointer;

        public RangePointerRule(RangePointer pointer) : base(pointer)
        {
            _pointer = pointer;
        }

        public override void Do(Action onCompleteAction)
        {
            Fill(onCompleteAction);
        }

        protected override void Apply(float progress)
        {
            Conus.Distance = Mathf.Lerp(_pointer.Length, _pointer.TargetLength, progress);
        }
    }
}
