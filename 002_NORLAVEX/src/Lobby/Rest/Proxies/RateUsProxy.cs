/*
 * Rate-us calls. Both are plain POSTs with no waiting overlay, and each carries the platform in
 * its JSON body.
 */
using System;
using Design.Model.Enums;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    /// <summary>
    /// Asks whether the player rated the game on a platform, and sends his review.
    /// </summary>
    public sealed class RateUsProxy : Proxy, IRateUsProxy
    {
        protected override string RootPath => "rateus";

        /// <summary>
        /// The review request extends the status request, so it carries the same Platform field
        /// plus Rating and Message.
        /// </summary>
        public void SendReview(Platform platform, int rating, string message, Action success, Action<IErrorInfo> fail)
        {
            var request = new RateUsReviewRequest {Platform = platform, Rating = rating, Message = message};
            PostRequest("review", request.ToJson(), success, fail);
        }

        public void GetStatus(Platform platform, Action<RateUsStatusResponse> success, Action<IErrorInfo> fail)
        {
            // Status is asked with a POST because the platform travels in the request body.
            PostRequest("status", new RateUsStatusRequest {Platform = platform}.ToJson(), success, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
