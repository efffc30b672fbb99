/*
 * Sends feedback tied to the given account id.
 */
namespace NORLAVEX.Lobby.Services
{
    public interface IFeedbackService
    {
        void SendFeedback(string accountId);
    }
}
