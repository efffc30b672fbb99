/*
 * Equips boosters with or without an explicit slot id, and Disrobe empties a slot. Callbacks are
 * optional in every method except the slot-taking Equip overload.
 */
using System;

namespace NORLAVEX.Lobby.Services
{
    public interface IBoosterService
    {
        void Equip(int slotId, int boosterId, int quality, Action success, Action fail);
        void Equip(int boosterId, int quality, Action success = null, Action fail = null);
        void Disrobe(int slotId, Action success = null, Action fail = null);
    }
}
