/*
 * Starts the battle scene when the container initializes it. It subscribes to unit-creation
 * signals, opens a room screen chosen by game mode, creates the battle camera and then fires
 * InitializeBattleSignal with the battle info. Each later CreateUnitSignal becomes a unit through
 * the battle manager. Dispose drops the subscription.
 */
using Design.Model.Enums;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Room;
using NORLAVEX.Lobby.Room.RoomPresenter;
using NORLAVEX.Lobby.Room.RoomPresenter.Squad;
using Zenject;

namespace NORLAVEX.Battle
{
    public class BattleInitializer : IInitializable, System.IDisposable
    {
        [Inject][UsedImplicitly]
        private IBattleManager _battleManager;

        [Inject][UsedImplicitly]
        private ViewFacade _viewFacade;

        [Inject][UsedImplicitly]
        private SignalBus _signalBus;

        [Inject][UsedImplicitly]
        private IRoomModel _roomModel;

        [Inject][UsedImplicitly]
        private IBattleInfo _battleInfo;

        public void Initialize()
        {
            LogService.Log(this, "Init battle manager");
            // Subscribing before OnInstanceReady fires InitializeBattleSignal means unit requests
            // raised while the battle starts already reach OnCreateUnit.
            _signalBus.Subscribe<CreateUnitSignal>(OnCreateUnit);
            
            if (_roomModel.GameMode == GameMode.Solo)
            {
                // The Solo mode opens the regular room screen, and every other mode opens the
                // squad room screen.
                _viewFacade.OpenScreen<RoomPresenter>(null,true);
            }
            else
            {
                _viewFacade.OpenScreen<SquadRoomPresenter>(null, true);
            }
            
            OnInstanceReady();
        }

        public void Dispose()
        {
            // TryUnsubscribe does not throw when no subscription exists, so Dispose is harmless
            // even if Initialize never ran.
            _signalBus.TryUnsubscribe<CreateUnitSignal>(OnCreateUnit);
        }

        private void OnInstanceReady()
        {
            // The camera exists before InitializeBattleSignal goes out, so its handlers run after
            // CreateBattleCamera.
            _battleManager.CreateBattleCamera();

            _signalBus.Fire(new InitializeBattleSignal()
            {
                BattleInfo = _battleInfo
            });
        }

        private void OnCreateUnit(CreateUnitSignal signal)
        {
            // Profiles with zero or negative health produce no unit, and the signal is dropped.
            if (signal.UnitProfile.Health > 0)
            {
                // Contains is a substring test, not equality: CharacterId "abc-7" against a battle
                // CharacterId of "abc" counts as the player.
                bool isPlayer = signal.UnitProfile.CharacterId.Contains(_battleInfo.CharacterId);
                _battleManager.CreateUnit(signal.UnitProfile, isPlayer);
            }
        }
    }
}
