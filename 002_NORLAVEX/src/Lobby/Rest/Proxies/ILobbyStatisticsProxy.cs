/*
 * Declares lookups of statistics or info for one character, info for an array of character ids,
 * and a mapping of Facebook ids to characters. The two GetInfo overloads differ in taking one id
 * or an array, and in their response types.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface ILobbyStatisticsProxy
    {
        void GetStatistics(string characterId, Action<CharacterStatistics> success, Action<IErrorInfo> fail);

        void GetInfo(string characterId, Action<CharacterInfo> success, Action<IErrorInfo> fail);
        
        void GetFacebookMapping(string[] facebookIds, Action<CharactersFacebookMappingResponse> success,
            Action<IErrorInfo> fail);

        void GetInfo(string[] characterIds, Action<CharactersInfoResponse> success, Action<IErrorInfo> fail);
    }
}
