/*
 * Declares loading of the design model and of the localization data.
 */
namespace NORLAVEX.Lobby.Services
{
    public interface ICdnService
    {
        void LoadDesignModel();
        void LoadLocalization();
    }
}
