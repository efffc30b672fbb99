/*
 * Fetches character info, statistics and analytics data, sets counters for battles, crafts,
 * materials, soft currency and daily packs, and maps Facebook ids.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Services
{
    public interface ILobbyStatisticsService
    {
        void GetCharacterInfo(string characterId);
        void GetCharacterStatistics(string characterId);
        void GetAnalyticsData();
        void SetBattleFinishedCount(int count);
        void SetItemCraftedCount(int count);
        void SetMaterialGatheredCount(int count);
        void SetMaterialBoughtCount(int count);
        void SetSoftGatheredCount(int count);
        void SetDailyPacksClaimedCount(int count);
        /// <summary>
        /// GetFacebookMapping returns a string-to-string dictionary and reports failures as
        /// IErrorInfo. GetCharactersInfo takes many character ids at once but fails without
        /// details.
        /// </summary>
        void GetFacebookMapping(string[] facebookIds, Action<Dictionary<string, string>> success, Action<IErrorInfo> fail);
        void GetCharactersInfo(string[] characterIds, Action<CharacterInfoDto[]> success, Action fail);
    }
}
