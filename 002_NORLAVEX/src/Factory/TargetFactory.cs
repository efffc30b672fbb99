using JetBrains.Annotations;
using NORLAVEX.Battle.Targeting.TargetSelection;
using NORLAVEX.Battle.Targeting.TargetSelection.Selectors;
using NORLAVEX.Core;
using NORLAVEX.Targets;
using Zenject;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Builds the name plate of a target and the target managers of a solo battle: the player's
    /// picks targets by distance, by hand and with the helper; the empty one picks none.
    /// </summary>
    public class TargetFactory : BaseFactory, ITargetFactory
    {
        private const string TargetSelectableViewPath = "UI/TargetSelectableView";

        [Inject, UsedImplicitly] private readonly DiContainer _container;

        public ITargetSelectableView CreateTargetSelectableView(ITargetSelectable target, string name)
        {
            var view = _container.InstantiatePrefabResourceForComponent<TargetSelectableView>(TargetSelectableViewPath);
            view.ApplyTarget(target, name);
            return view;
        }

        public ITargetManager CreateTargetManager(ITargetSelectable shooter, IUpdateSubscriber updateSubscriber)
        {
            return new SoloTargetManager(shooter, new ITargetSelector[]
            {
                new DistanceTargetSelector(shooter, updateSubscriber),
                new ManualTargetSelector(shooter, updateSubscriber),
                new TargetHelper(shooter, updateSubscriber)
            }, updateSubscriber);
        }

        public ITargetManager CreateEmptyTargetManager(ITargetSelectable shooter, IUpdateSubscriber updateSubscriber)
        {
            return new SoloTargetManager(shooter, new ITargetSelector[0], updateSubscriber);
        }
    }
}
