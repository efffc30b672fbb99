/*
 * Purchases a bundle described by TModel, which can be initialized, purchased with callbacks, or
 * cancelled. TModel is contravariant and TResult is covariant.
 */
using System;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Services.Stores.Domain;

namespace NORLAVEX.Lobby.Services.Stores
{
    public interface IBundleStoreService<in TModel, out TResult> where TModel : IBundleModel
    {
        void InitializePurchaseBundle(TModel model);

        void PurchaseBundle(TModel model, Action<TResult> success, Action<IErrorInfo> fail);

        void CancelPurchaseBundle(TModel model);
    }
}
