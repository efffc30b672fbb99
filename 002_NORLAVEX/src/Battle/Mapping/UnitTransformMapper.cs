/*
 * Maps each created unit's view Transform to its controller, so code that holds only a Transform
 * can find the unit. Registration happens on UnitCreatedSignal, which is subscribed in
 * OnInitialize and dropped in OnDispose.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Battle.Unit;
using Zenject;
using UnityEngine;

namespace NORLAVEX.Battle.Mapping
{
    public sealed class UnitTransformMapper : Mapper<Transform, IUnitController>
    {
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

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
            Register(unitCreatedSignal.UnitController.View.Transform, unitCreatedSignal.UnitController);
        }
    }
}
