/*
 * Carries the social authentication status to the Facebook connect popup.
 */
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Popups.Facebook.Domain
{
    public sealed class FacebookConnectModel
    {
        public SocialAuthenticationStatus SocialAuthenticationStatus { get; set; }
    }
}
