/*
 * Ways to sign in: as a guest, the default, or with one of three external account providers.
 */
namespace NORLAVEX.Lobby.Rest.Api
{
    public enum AuthenticationType
    {
        Guest,
        Google,
        Apple,
        Facebook,
    }
}
