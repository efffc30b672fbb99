/*
 * Request that starts a pincode flow; it declares no fields of its own.
 */
namespace NORLAVEX.Lobby.Rest.Api
{
    public sealed class InitiatePincodeRequest : Convertable<InitiatePincodeRequest>
    {
    }
}
