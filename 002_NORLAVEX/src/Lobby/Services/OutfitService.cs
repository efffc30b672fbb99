/*
 * Marks outfits dressed or undressed in the lobby profile once the server accepts the change,
 * through the outfit proxy. Each public method sends one request. Only in its success callback
 * does it edit the profile's outfit flags and then call the caller's callback. A failed request is
 * only logged, and the callback is not called. Dressing fires OutfitDressedSignal before the
 * callback, while undressing looks up the outfit's category in the design snapshot to pass back.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Loging;
using Design.Model.Entity;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using Zenject;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.DesignModel;

namespace NORLAVEX.Lobby.Services
{
    public class OutfitService : IOutfitService, IDisposable
    {
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfile;
        [Inject, UsedImplicitly] private IOutfitProxy _outfitProxy;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        public void Dress(int newOutfitId, int oldOutfitId, Action<int> onSuccess)
        {
            _outfitProxy.Dress(newOutfitId, () =>
            {
                // Scans every profile outfit without stopping, so an entry matching the old id is
                // cleared and one matching the new id is set; ids not in the profile change
                // nothing.
                for (var i = 0; i < _lobbyProfile.Outfits.Count; ++i)
                {
                    if (_lobbyProfile.Outfits[i].Id == oldOutfitId)
                    {
                        _lobbyProfile.Outfits[i].Dressed = false;
                    }
                    else if (_lobbyProfile.Outfits[i].Id == newOutfitId)
                    {
                        _lobbyProfile.Outfits[i].Dressed = true;
                    }
                }
                _signalBus.Fire<OutfitDressedSignal>();
                onSuccess(newOutfitId);
            }, code =>
            {
                LogService.Error(this, LogType.Network, $"Can't dress with outfit id {newOutfitId} error: {code}");
            });
        }

        public void Dress(int newOutfitId, Action<int> onSuccess)
        {
            _outfitProxy.Dress(newOutfitId, () =>
            {
                // Only the new outfit is flagged; every other outfit keeps its Dressed value, so
                // clearing a replaced outfit is left to the caller or to the two-id overload.
                for (var i = 0; i < _lobbyProfile.Outfits.Count; ++i)
                {
                    if (_lobbyProfile.Outfits[i].Id == newOutfitId)
                    {
                        _lobbyProfile.Outfits[i].Dressed = true;
                    }
                }
                _signalBus.Fire<OutfitDressedSignal>();
                onSuccess(newOutfitId);
            }, code =>
            {
                LogService.Error(this, LogType.Network, $"Can't dress with outfit id {newOutfitId} error: {code}");
            });
        }

        public void UnDress(int outfitId, Action<int, Design.Model.Enums.OutfitCategory> onSuccess)
        {
            _outfitProxy.UnDress(outfitId, () =>
            {
                for (var i = 0; i < _lobbyProfile.Outfits.Count; ++i)
                {
                    if (_lobbyProfile.Outfits[i].Id == outfitId)
                    {
                        _lobbyProfile.Outfits[i].Dressed = false;
                        // Stops at the first match, so only one profile entry with this id is
                        // cleared.
                        break;
                    }
                }

                var outfit = _designSnapshot.Outfits.FirstOrDefault(o => o.Id == outfitId);

                // If the design snapshot has no outfit with this id, the profile flag is already
                // cleared but onSuccess is not called; only an error is logged.
                if (outfit != null)
                {
                    onSuccess(outfitId, outfit.Category);
                }
                else
                {
                    LogService.Error(this, LogType.Network, $"Can't find outfit with id {outfitId}");
                }
            }, code =>
            {
                LogService.Error(this, LogType.Network, $"Can't dress with outfit id {outfitId} error: {code}");
            });
        }
        public void Dispose() { }
    }
}
