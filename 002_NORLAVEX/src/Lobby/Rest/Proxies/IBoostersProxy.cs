/*
 * Declares booster server calls: fetch boosters and slots, equip a booster of a given quality into
 * a slot, and clear a slot by its id, each with success and fail callbacks.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IBoostersProxy
    {
        void GetBoosters(Action<BoostersResponse> success, Action<IErrorInfo> fail);
        void GetSlots(Action<BoosterSlotsResponse> success, Action<IErrorInfo> fail);
        void Equip(int slotId, int boosterId, int quality, Action success, Action<IErrorInfo> fail);
        void Disrobe(int slotId, Action success, Action<IErrorInfo> fail);
    }
}
