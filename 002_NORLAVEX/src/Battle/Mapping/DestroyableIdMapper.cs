/*
 * Keeps a two-way map between ids and destroyable controllers, filled both by explicit
 * RegisterDestroyable calls and by UnitCreatedSignal. The signal subscription opens when the base
 * Initialize runs after injection and is dropped on Dispose.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Signals;
using Zenject;

namespace NORLAVEX.Battle.Mapping
{
    public class DestroyableIdMapper : IdMapper<IDestroyableController>
    {
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        public void RegisterDestroyable(IDestroyableController destroyableController, int runtimeId)
        {
            RegisterItem(runtimeId, destroyableController);
        }

        protected override void OnInitialize()
        {
            _signalBus.Subscribe<UnitCreatedSignal>(OnUnitCreated);
        }

        protected override void OnDispose()
        {
            _signalBus.TryUnsubscribe<UnitCreatedSignal>(OnUnitCreated);
        }

        private void OnUnitCreated(UnitCreatedSignal unitCreatedSignal)
        {
            // Units are registered under their PlayerId, in the same key space as the runtime ids
            // passed to RegisterDestroyable, so one number maps to one item.
            RegisterItem(unitCreatedSignal.PlayerId, unitCreatedSignal.UnitController);
        }
    }
}
