/*
 * Forwards rate-us status queries and reviews for a platform to the proxy and writes the outcome
 * into the model's Rated property. Failures are only logged and leave Rated as it was.
 */
using Design.Model.Enums;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Proxies;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    /// <summary>
    /// Keeps the rate-us model's Rated as the server reports it; a review sent makes it true.
    /// </summary>
    public sealed class RateUsService : IRateUsService
    {
        [Inject, UsedImplicitly] private readonly IRateUsProxy _rateUsProxy;
        [Inject, UsedImplicitly] private readonly IRateUsModel _rateUsModel;

        public void GetStatus(Platform platform)
        {
            _rateUsProxy.GetStatus(platform, response => _rateUsModel.Rated.Value = response.Rated,
                error => LogService.Warning(this, LogType.Network, "Can't get rate us status (Error:{0})", error.HttpStatusCode));
        }

        public void SendReview(Platform platform, int rating, string message)
        {
            // Rated becomes true only when the server accepts the review, not when the request is
            // sent.
            _rateUsProxy.SendReview(platform, rating, message, () => _rateUsModel.Rated.Value = true,
                error => LogService.Warning(this, LogType.Network, "Can't send the review (Error:{0})", error.HttpStatusCode));
        }
    }
}
