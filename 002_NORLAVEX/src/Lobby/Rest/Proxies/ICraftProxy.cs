/*
 * Declares crafting server calls: list the items in progress, buy, begin or instantly craft an
 * item by id, and complete or force-complete without an id. Each call returns its own response
 * type through its success callback.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface ICraftProxy
    {
        void GetInProgress(Action<List<CraftInProgressModel>> success, Action<IErrorInfo> fail);
        void Buy(int id, Action<CraftBuyResponse> success, Action<IErrorInfo> fail);
        void Begin(int id, Action<CraftBeginResponce> success, Action<IErrorInfo> fail);
        void Complete(Action<CompleteCraftResponce> success, Action<IErrorInfo> fail);
        void ForceComplete(Action<CompleteCraftResponce> success, Action<IErrorInfo> fail);
        void Instant(int id, Action<CraftInstantResponse> success, Action<IErrorInfo> fail);
    }
}
