/*
 * Declares a single method that returns the object as a JSON string.
 */
namespace NORLAVEX.Lobby.Rest.Api
{
    public interface IConvertable
    {
        string ToJson();
    }
}
