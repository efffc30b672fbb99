/*
 * Looks up statistics and info for characters. Single lookups put the character id in the path and
 * send a null body. Bulk lookups post an array of ids as JSON. GetFacebookMapping uses the same
 * bulk form to send Facebook ids.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public sealed class LobbyStatisticsProxy : Proxy, ILobbyStatisticsProxy
    {
        protected override string RootPath => "statistics";

        public void GetStatistics(string characterId, Action<CharacterStatistics> success, Action<IErrorInfo> fail)
        {
            // The id is appended as given; for example, id "abc" gives the sub-path "stats/abc".
            GetRequest("stats/" + characterId, null, success, fail);
        }

        public void GetInfo(string characterId, Action<CharacterInfo> success, Action<IErrorInfo> fail)
        {
            GetRequest("info/" + characterId, null, success, fail);
        }
        
        public void GetInfo(string[] characterIds, Action<CharactersInfoResponse> success, Action<IErrorInfo> fail)
        {
            var request = new CharactersInfoRequest { CharacterIds = characterIds };
            // Bulk info goes through PostRequest rather than PostWaitableRequest, and so does the
            // mapping call below.
            PostRequest("info/characters", request.ToJson(), success, fail);
        }
        
        public void GetFacebookMapping(string[] facebookIds, Action<CharactersFacebookMappingResponse> success, Action<IErrorInfo> fail)
        {
            var request = new CharactersFacebookMappingRequest { FacebookIds = facebookIds };
            PostRequest("facebook/mapping", request.ToJson(), success, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
