/*
 * Every call goes to the boosters proxy. Only its success callback changes the local booster
 * equipment and fires a signal, and it does so before it calls the caller's success. Any failure
 * is logged with its HTTP status and then reported to fail. The Equip overload without a slot
 * picks a slot locally and then hands off to the overload that takes a slot.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Lobby.Boosters;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    /// <summary>
    /// Equips boosters into the character's slots and takes them off; the slots of the booster
    /// equipment change once the server has accepted.
    /// </summary>
    public class BoosterService : IBoosterService
    {
        [Inject, UsedImplicitly] private readonly IBoostersProxy _boostersProxy;
        [Inject, UsedImplicitly] private readonly IBoosterEquipment _boosterEquipment;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        public void Equip(int slotId, int boosterId, int quality, Action success, Action fail)
        {
            _boostersProxy.Equip(slotId, boosterId, quality, () =>
            {
                // When the slot is not found locally, the server's change still counts as
                // accepted: nothing is updated here, but the signal and success still fire.
                var slot = _boosterEquipment.Slots.FirstOrDefault(s => s.Model.Id == slotId);
                if (slot != null)
                {
                    // This is null when the equipment holds no booster with that design id and
                    // quality, which leaves the slot empty locally.
                    slot.Booster.Value = _boosterEquipment.Boosters.FirstOrDefault(b => b.DesignId == boosterId && b.Quality == quality);
                }

                _signalBus.Fire<BoosterEquipSignal>();
                success?.Invoke();
            }, errorInfo => OnFail("Equip", errorInfo, fail));
        }

        /// <summary>
        /// Uses the first slot that takes the booster's type.
        /// </summary>
        public void Equip(int boosterId, int quality, Action success = null, Action fail = null)
        {
            var booster = _boosterEquipment.Boosters.FirstOrDefault(b => b.DesignId == boosterId && b.Quality == quality);
            // The type id is null when the booster is not in the equipment.
            var typeId = booster?.QualityModel.Booster.TypeId;
            var slot = _boosterEquipment.Slots.FirstOrDefault(s => s.Model.BoosterSlotTypes.Exists(t => t.BoosterTypeId == typeId));
            // When no slot fits, fail is called after the warning and no request goes to the
            // server.
            if (slot == null)
            {
                LogService.Warning(this, LogType.Ui, "No slot for booster {0} quality {1}", boosterId, quality);
                fail?.Invoke();
                return;
            }

            Equip(slot.Model.Id, boosterId, quality, success, fail);
        }

        public void Disrobe(int slotId, Action success = null, Action fail = null)
        {
            _boostersProxy.Disrobe(slotId, () =>
            {
                var slot = _boosterEquipment.Slots.FirstOrDefault(s => s.Model.Id == slotId);
                if (slot != null)
                {
                    // The slot is emptied locally only after the server has confirmed.
                    slot.Booster.Value = null;
                }

                _signalBus.Fire<BoosterDisrobeSignal>();
                success?.Invoke();
            }, errorInfo => OnFail("Disrobe", errorInfo, fail));
        }

        private void OnFail(string call, IErrorInfo errorInfo, Action fail)
        {
            LogService.Error(this, LogType.Network, "{0} booster fail: {1}", call, errorInfo.HttpStatusCode);
            fail?.Invoke();
        }
    }
}
