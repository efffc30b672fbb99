/*
 * Rule that takes an AimConus in Init, runs through Do with a completion callback, exposes a float
 * Result and can restore its defaults.
 */
using System;
using NORLAVEX.Aim;

namespace NORLAVEX.Battle.Targets.Pointers.Rules
{
    public interface IPointerRule
    {
        float Result { get; }
        void Init(AimConus conus);
        void Do(Action onCompleteAction);
        void RestoreDefault();
    }
}
