/*
 * Declares calls that put on or take off an outfit by id and that list character outfits. Dress
 * and UnDress return no data on success.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IOutfitProxy : IProxy
    {
        void Dress(int outfitId, Action success, Action<IErrorInfo> fail);
        void UnDress(int outfitId, Action success, Action<IErrorInfo> fail);
        void GetOutfits(Action<List<CharacterOutfit>> success, Action<IErrorInfo> fail);
    }
}
