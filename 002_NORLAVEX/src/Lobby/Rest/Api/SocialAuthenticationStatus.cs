/*
 * Outcomes of linking a social account, from failure through to Connected.
 */
namespace NORLAVEX.Lobby.Rest.Api
{
    public enum SocialAuthenticationStatus
    {
        SocialAuthenticationFailed,
        AlreadyConnected,
        UsedByAnother,
        Connected
    }
}
