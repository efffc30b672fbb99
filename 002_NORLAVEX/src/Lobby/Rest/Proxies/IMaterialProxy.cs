/*
 * Declares the REST calls that list the player's materials and combine one material by id,
 * optionally as a premium combine, returning the resulting Material.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IMaterialProxy : IProxy
    {
        void GetMaterials(Action<List<Material>> success, Action<IErrorInfo> fail);
        void Combine(int id, bool premiumCombine, Action<Material> success, Action<IErrorInfo> fail);
    }
}
