using System;
using System.Collections.Generic;
using NORLAVEX.Targets;
using UnityEngine;

namespace NORLAVEX.Battle.Targeting.TargetSelection
{
    /// <summary>
    /// A shooter's targets and the one currently selected.
    /// </summary>
    public interface ITargetManager : IDisposable
    {
        List<ITargetSelectableView> Targets { get; }

        ITargetSelectableView ActiveTarget { get; }

        ITargetSelectableView GetTargetWithHelper(Vector3 direction, bool hitted);

        /// <summary>
        /// Adds the targets not known yet.
        /// </summary>
        void RefillTarget(List<ITargetSelectableView> targets);
    }
}
