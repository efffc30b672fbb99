using System;
using System.Collections.Generic;
using NORLAVEX.Targets;

namespace NORLAVEX.Battle.Targeting.TargetSelection.Selectors
{
    /// <summary>
    /// One way of picking a target; the target manager switches selectors on and off by type.
    /// </summary>
    public interface ITargetSelector : IDisposable
    {
        event TargetUpdatedEventHandler TargetUpdated;

        TargetSelectorType TargetSelectorType { get; }

        bool Enabled { get; set; }

        ITargetSelectableView SelectedTarget { get; set; }

        void RefillTargets(IList<ITargetSelectableView> targets);
    }
}
