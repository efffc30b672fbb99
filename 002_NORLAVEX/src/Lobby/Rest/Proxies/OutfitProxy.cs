/*
 * Dresses and undresses the character in outfits and lists the character's outfits. Dress and
 * UnDress each post the outfit id in their own request type and report only success or failure.
 * GetOutfits unwraps the outfit list from its response.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public class OutfitProxy : Proxy, IOutfitProxy
    {
        protected override string RootPath => "outfit";

        public void Dress(int outfitId, Action success, Action<IErrorInfo> fail)
        {
            var request = new DressOutfitRequest()
            {
                OutfitId = outfitId
            };

            PostWaitableRequest("dress", request.ToJson(), success, fail);
        }

        public void UnDress(int outfitId, Action success, Action<IErrorInfo> fail)
        {
            // UnDress uses OutfitUndressRequest, a different type from the DressOutfitRequest used
            // by Dress, though both carry only the outfit id.
            var request = new OutfitUndressRequest()
            {
                OutfitId = outfitId
            };

            PostWaitableRequest("undress", request.ToJson(), success, fail);
        }

        public void GetOutfits(Action<List<CharacterOutfit>> success, Action<IErrorInfo> fail)
        {
            GetRequest<CharacterOutfitsResponce>("outfits", string.Empty, response =>
            {
                success?.Invoke(response.Outfits);
            }, errorCode =>
            {
                fail?.Invoke(errorCode);
            });
        }

        protected override void OnDispose()
        {
        }
    }
}
