/*
 * Drives crafting through the craft endpoints: it lists what is in progress, starts a blueprint,
 * finishes one instantly or buys one, and completes crafts. The three blueprint actions each wrap
 * the id in their own request type before posting. Complete and ForceComplete post an empty body
 * because they name no blueprint. Except in GetInProgress, responses go to the caller's success
 * callback unchanged.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public class CraftProxy : Proxy, ICraftProxy
    {
        protected override string RootPath => "craft";

        public void GetInProgress(Action<List<CraftInProgressModel>> success, Action<IErrorInfo> fail)
        {
            GetRequest<CraftInProgressResponce>("inprogress", string.Empty, response =>
            {
                // Only the list of in-progress models is forwarded; fail is passed through without
                // being wrapped.
                success?.Invoke(response.CraftInProgressModels);
            }, fail);
        }

        public void Begin(int id, Action<CraftBeginResponce> success, Action<IErrorInfo> fail)
        {
            var request = new CraftBeginRequest
            {
                BlueprintId = id
            };

            PostWaitableRequest("begin", request.ToJson(), success, fail);
        }

        public void Instant(int id, Action<CraftInstantResponse> success, Action<IErrorInfo> fail)
        {
            var request = new CraftInstantRequest
            {
                BlueprintId = id
            };

            PostWaitableRequest("instant", request.ToJson(), success, fail);
        }

        public void Buy(int id, Action<CraftBuyResponse> success, Action<IErrorInfo> fail)
        {
            var request = new CraftBuyRequest
            {
                BlueprintId = id
            };

            PostWaitableRequest("buy", request.ToJson(), success, fail);
        }

        public void Complete(Action<CompleteCraftResponce> success, Action<IErrorInfo> fail)
        {
            PostWaitableRequest("complete", string.Empty, success, fail);
        }

        /// <summary>
        /// Shares CompleteCraftResponce with Complete but posts to the "force" sub-path instead of
        /// "complete".
        /// </summary>
        public void ForceComplete(Action<CompleteCraftResponce> success, Action<IErrorInfo> fail)
        {
            PostWaitableRequest("force", string.Empty, success, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
