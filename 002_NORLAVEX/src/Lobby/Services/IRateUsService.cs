/*
 * Gets rate-us status and sends reviews per platform, without callbacks.
 */
using Design.Model.Enums;

namespace NORLAVEX.Lobby.Services
{
    public interface IRateUsService
    {
        void GetStatus(Platform platform);

        void SendReview(Platform platform, int rating, string message);
    }
}
