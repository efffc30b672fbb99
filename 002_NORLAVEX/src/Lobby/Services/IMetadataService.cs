/*
 * Unlike IMetadataProxy.GetEndpoints, GetEndpoints here takes no platform, version or callbacks.
 */
namespace NORLAVEX.Lobby.Services
{
    public interface IMetadataService
    {
        void GetEndpoints();
    }
}
