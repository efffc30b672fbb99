/*
 * Booster calls built on Proxy. The two reads are plain GETs parsed into response types. Equipping
 * and removing are waitable POSTs that show the waiting overlay and report only success or
 * failure.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    /// <summary>
    /// The player's boosters and booster slots under "booster".
    /// </summary>
    public sealed class BoostersProxy : Proxy, IBoostersProxy
    {
        protected override string RootPath => "booster";

        protected override void OnDispose()
        {
        }

        public void GetBoosters(Action<BoostersResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("list", string.Empty, success, fail);
        }

        public void GetSlots(Action<BoosterSlotsResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("slots", string.Empty, success, fail);
        }

        public void Equip(int slotId, int boosterId, int quality, Action success, Action<IErrorInfo> fail)
        {
            var request = new BoosterEquipRequest {SlotId = slotId, BoosterId = boosterId, Quality = quality};
            PostWaitableRequest("equip", request.ToJson(), success, fail);
        }

        public void Disrobe(int slotId, Action success, Action<IErrorInfo> fail)
        {
            // Removing reuses the equip request with only SlotId set; BoosterId and Quality keep
            // their default values.
            PostWaitableRequest("disrobe", new BoosterEquipRequest {SlotId = slotId}.ToJson(), success, fail);
        }
    }
}
