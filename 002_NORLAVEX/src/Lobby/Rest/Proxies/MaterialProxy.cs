/*
 * Lists materials and combines them. Each method unwraps a single field from its response: the
 * material list, or the material produced by a combine. The fail callback is forwarded without
 * wrapping.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public class MaterialProxy : Proxy, IMaterialProxy
    {
        protected override string RootPath => "material";

        public void GetMaterials(Action<List<Material>> success, Action<IErrorInfo> fail)
        {
            GetRequest<MaterialsResponce>("materials", string.Empty, response =>
            {
                success?.Invoke(response.Materials);
            }, fail);
        }

        public void Combine(int id, bool premiumCombine, Action<Material> success, Action<IErrorInfo> fail)
        {
            // premiumCombine is passed through as the PremiumCombine flag alongside the material
            // id.
            var request = new CombineRequest
            {
                MaterialId = id,
                PremiumCombine = premiumCombine
            };

            PostWaitableRequest<CombineResponce>("combine", request.ToJson(), respone =>
            {
                success?.Invoke(respone.CombinedMaterial);
            }, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
