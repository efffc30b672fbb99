/*
 * Uses a pin code or initiates one; neither call takes a callback.
 */
namespace NORLAVEX.Lobby.Services
{
    public interface IPincodeService
    {
        void Use(string code);
        void Initiate();
    }
}
