/*
 * Maps player ids to unit controllers. Each unit is registered when its UnitCreatedSignal arrives,
 * and each registration is logged with its player id. The subscription opens in OnInitialize and
 * is removed in OnDispose.
 */
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Battle.Unit;
using Zenject;

namespace NORLAVEX.Battle.Mapping
{
    public class UnitIdMapper : IdMapper<IUnitController>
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
            LogService.Log(this, $"On Unit created. {unitCreatedSignal.PlayerId}");
            RegisterItem(unitCreatedSignal.PlayerId, unitCreatedSignal.UnitController);
        }
    }
}
