/*
 * Holds the linked character's ids, secret and details, which the Facebook synchronization popup
 * shows and may switch to.
 */
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Popups.Facebook.Domain
{
    public sealed class FacebookSynchronizationModel
    {
        public string CharacterId { get;  set; }

        public string AccountId { get; set; }

        public string Secret { get; set; }

        public CharacterInfo CharacterInfo { get; set; }
    }
}
