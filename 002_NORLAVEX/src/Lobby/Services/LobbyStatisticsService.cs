/*
 * Wraps the statistics and client cache proxies for lobby code. Single-character info and
 * statistics requests report results as signals on the bus and only log failures. The batch info
 * and Facebook id mapping requests hand their results straight to caller callbacks.
 * GetAnalyticsData reads six integer counters from the client cache into the character statistics
 * model, writing zero for any read that fails. The Set methods write those counters back without
 * touching the model. Every operation issues independent asynchronous requests, so results arrive
 * in whatever order the proxies complete them.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals.Statistics;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public sealed class LobbyStatisticsService : ILobbyStatisticsService
    {
        /// <summary>
        /// Each key is shared by one pair of read callbacks and one Set method, so a count written
        /// by a Set method is the value GetAnalyticsData later reads. Changing a key leaves the
        /// previously stored value unread.
        /// </summary>
        private const string BattleFinishedCountKey = "BattleFinishedCount";
        private const string ItemCraftedCountKey = "ItemCraftedCount";
        private const string MaterialGatheredCountKey = "MaterialGatheredCount";
        private const string MaterialBoughtCountKey = "MaterialBoughtCount";
        private const string SoftGatheredCountKey = "SoftGatheredCount";
        private const string DailyPacksClaimedCountKey = "DailyPacksClaimedCount";

        [Inject, UsedImplicitly]
        private ILobbyStatisticsProxy _statisticsProxy;

        [Inject, UsedImplicitly]
        private IClientCacheProxy _clientCacheProxy;

        [Inject, UsedImplicitly]
        private ICharacterStatisticsModel _characterStatisticsModel;

        /// <summary>
        /// Used only to fire CharacterInfoSignal and CharacterStatisticsSignal. The service
        /// subscribes to nothing, so it has no Initialize or Dispose.
        /// </summary>
        [Inject, UsedImplicitly]
        private readonly SignalBus _signalBus;

        /// <summary>
        /// Returns nothing directly. Success fires CharacterInfoSignal, while failure is only
        /// logged, so listeners get no signal at all when the request fails.
        /// </summary>
        public void GetCharacterInfo(string characterId)
        {
            _statisticsProxy.GetInfo(characterId, OnGetCharacterInfoSuccess, OnGetCharacterInfoFail);
        }

        /// <summary>
        /// Success passes the response's Characters array, and failure calls fail without the error
        /// details. Null callbacks are skipped.
        /// </summary>
        public void GetCharactersInfo(string[] characterIds, Action<CharacterInfoDto[]> success, Action fail)
        {

            // Uses the proxy overload that takes an id array, not the single-id one behind
            // GetCharacterInfo.
            _statisticsProxy.GetInfo(characterIds,
                response => { success?.Invoke(response.Characters); },
                errorInfo => { fail?.Invoke(); }
            );
        }

        /// <summary>
        /// As with GetCharacterInfo, results arrive only as CharacterStatisticsSignal, and a
        /// failure produces no signal.
        /// </summary>
        public void GetCharacterStatistics(string characterId)
        {
            _statisticsProxy.GetStatistics(characterId, OnGetCharacterStatisticsSuccess, OnGetCharacterStatisticsFail);
        }

        /// <summary>
        /// Starts six separate reads at once. No signal or callback reports when all have finished,
        /// so each model field updates as its own response arrives.
        /// </summary>
        public void GetAnalyticsData()
        {
            _clientCacheProxy.GetInt(BattleFinishedCountKey, OnGetBattleFinishedCountSuccess, OnGetBattleFinishedCountFail);
            _clientCacheProxy.GetInt(ItemCraftedCountKey, OnItemCraftedCountSuccess, OnGetItemCraftedCountFail);
            _clientCacheProxy.GetInt(MaterialGatheredCountKey, OnGetMaterialGatheredCountSuccess, OnGetMaterialGatheredCountFail);
            _clientCacheProxy.GetInt(MaterialBoughtCountKey, OnGetMaterialBoughtCountSuccess, OnGetMaterialBoughtCountFail);
            _clientCacheProxy.GetInt(SoftGatheredCountKey, OnGetSoftGatheredCountSuccess, OnGetSoftGatheredCountFail);
            _clientCacheProxy.GetInt(DailyPacksClaimedCountKey, OnGetDailyPacksClaimedCountSuccess, OnGetDailyPacksClaimedCountFail);
        }

        /// <summary>
        /// Fire-and-forget: both outcomes are only logged, and this method does not update the
        /// statistics model.
        /// </summary>
        public void SetBattleFinishedCount(int count)
        {
            _clientCacheProxy.SetInt(BattleFinishedCountKey, count, () =>
            {
                LogService.Log(this, LogType.Network, "Update BattleFinishedCountKey success: {0}", count);
            }, errorInfo =>
            {
                // Errors log only the HTTP status code. The count that failed to save is neither
                // retried nor kept.
                LogService.Log(this, LogType.Network, "Update BattleFinishedCountKey fail: {0}", errorInfo.HttpStatusCode);
            });
        }

        public void SetItemCraftedCount(int count)
        {
            _clientCacheProxy.SetInt(ItemCraftedCountKey, count, () =>
            {
                LogService.Log(this, LogType.Network, "Update ItemCraftedCountKey success: {0}", count);
            }, errorInfo =>
            {
                LogService.Log(this, LogType.Network, "Update ItemCraftedCountKey fail: {0}", errorInfo.HttpStatusCode);
            });
        }

        public void SetMaterialGatheredCount(int count)
        {
            _clientCacheProxy.SetInt(MaterialGatheredCountKey, count, () =>
            {
                LogService.Log(this, LogType.Network, "Update MaterialGatheredCountKey success: {0}", count);
            }, errorInfo =>
            {
                LogService.Log(this, LogType.Network, "Update MaterialGatheredCountKey fail: {0}", errorInfo.HttpStatusCode);
            });
        }

        /// <summary>
        /// Same write pattern for the material bought key. Success logs the written count and
        /// failure logs its HTTP status.
        /// </summary>
        public void SetMaterialBoughtCount(int count)
        {
            _clientCacheProxy.SetInt(MaterialBoughtCountKey, count, () =>
            {
                LogService.Log(this, LogType.Network, "Update MaterialBoughtCountKey success: {0}", count);
            }, errorInfo =>
            {
                LogService.Log(this, LogType.Network, "Update MaterialBoughtCountKey fail: {0}", errorInfo.HttpStatusCode);
            });
        }

        public void SetSoftGatheredCount(int count)
        {
            _clientCacheProxy.SetInt(SoftGatheredCountKey, count, () =>
            {
                LogService.Log(this, LogType.Network, "Update SoftGatheredCountKey success: {0}", count);
            }, errorInfo =>
            {
                LogService.Log(this, LogType.Network, "Update SoftGatheredCountKey fail: {0}", errorInfo.HttpStatusCode);
            });
        }

        public void SetDailyPacksClaimedCount(int count)
        {
            _clientCacheProxy.SetInt(DailyPacksClaimedCountKey, count, () =>
            {
                LogService.Log(this, LogType.Network, "Update DailyPacksClaimedCountKey success: {0}", count);
            }, errorInfo =>
            {
                LogService.Log(this, LogType.Network, "Update DailyPacksClaimedCountKey fail: {0}", errorInfo.HttpStatusCode);
            });
        }

        /// <summary>
        /// Unlike GetCharactersInfo, failure forwards the IErrorInfo to the caller. Success passes
        /// the Mapping dictionary from the response.
        /// </summary>
        public void GetFacebookMapping(string[] facebookIds, Action<Dictionary<string, string>> success, Action<IErrorInfo> fail)
        {
            _statisticsProxy.GetFacebookMapping(facebookIds, successResponse =>
            {
                success?.Invoke(successResponse.Mapping);
            }, errorInfo =>
            {
                fail?.Invoke(errorInfo);
            });
        }

        #region Statistics

        private void OnGetCharacterInfoSuccess(CharacterInfo characterInfo)
        {
            LogService.Log(this, LogType.Network, "Get character info success: {0}", characterInfo.Character.Id);
            _signalBus.Fire(new CharacterInfoSignal { CharacterInfo = characterInfo });
        }

        private void OnGetCharacterInfoFail(IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Network, "Get character info fail: {0}", errorInfo.HttpStatusCode);
        }

        /// <summary>
        /// Fires a fresh CharacterStatisticsSignal per response carrying the whole statistics
        /// object. The log line shows only its CharacterId.
        /// </summary>
        private void OnGetCharacterStatisticsSuccess(CharacterStatistics characterStatistics)
        {
            LogService.Log(this, LogType.Network, "Get character statistics success: {0}", characterStatistics.CharacterId);
            _signalBus.Fire(new CharacterStatisticsSignal { CharacterStatistics = characterStatistics });
        }

        private void OnGetCharacterStatisticsFail(IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Network, "Get character statistics fail: {0}", errorInfo.HttpStatusCode);
        }

        #endregion


        #region Analytics

        private void OnGetBattleFinishedCountSuccess(CacheIntResponse intResponse)
        {
            LogService.Log(this, LogType.Network, "Get battle finished count success: {0}", intResponse.Value);
            _characterStatisticsModel.BattleFinishedCount = intResponse.Value;
        }

        /// <summary>
        /// Every analytics read failure writes 0, and the five fail handlers below do the same for
        /// their fields. That 0 overwrites any value loaded earlier and cannot be told apart from a
        /// stored count of zero.
        /// </summary>
        private void OnGetBattleFinishedCountFail(IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Network, "Get battle finished count fail: {0}", errorInfo.HttpStatusCode);
            _characterStatisticsModel.BattleFinishedCount = 0;
        }

        /// <summary>
        /// Named without the Get prefix that the other success handlers use, but wired the same way
        /// in GetAnalyticsData.
        /// </summary>
        private void OnItemCraftedCountSuccess(CacheIntResponse intResponse)
        {
            LogService.Log(this, LogType.Network, "Get item crafted count success: {0}", intResponse.Value);
            _characterStatisticsModel.ItemCraftedCount = intResponse.Value;
        }

        private void OnGetItemCraftedCountFail(IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Network, "Get item crafted count fail: {0}", errorInfo.HttpStatusCode);
            _characterStatisticsModel.ItemCraftedCount = 0;
        }

        private void OnGetMaterialGatheredCountSuccess(CacheIntResponse intResponse)
        {
            LogService.Log(this, LogType.Network, "Get material gathered count success: {0}", intResponse.Value);
            _characterStatisticsModel.MaterialGatheredCount = intResponse.Value;
        }

        private void OnGetMaterialGatheredCountFail(IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Network, "Get material gathered count fail: {0}", errorInfo.HttpStatusCode);
            _characterStatisticsModel.MaterialGatheredCount = 0;
        }

        private void OnGetMaterialBoughtCountSuccess(CacheIntResponse intResponse)
        {
            LogService.Log(this, LogType.Network, "Get material bought count success: {0}", intResponse.Value);
            _characterStatisticsModel.MaterialBoughtCount = intResponse.Value;
        }

        private void OnGetMaterialBoughtCountFail(IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Network, "Get material bought count fail: {0}", errorInfo.HttpStatusCode);
            _characterStatisticsModel.MaterialBoughtCount = 0;
        }

        private void OnGetSoftGatheredCountSuccess(CacheIntResponse intResponse)
        {
            LogService.Log(this, LogType.Network, "Get soft gathered count success: {0}", intResponse.Value);
            _characterStatisticsModel.SoftGatheredCount = intResponse.Value;
        }

        private void OnGetSoftGatheredCountFail(IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Network, "Get soft gathered count fail: {0}", errorInfo.HttpStatusCode);
            _characterStatisticsModel.SoftGatheredCount = 0;
        }

        private void OnGetDailyPacksClaimedCountSuccess(CacheIntResponse intResponse)
        {
            LogService.Log(this, LogType.Network, "Get daily packs claimed count success: {0}", intResponse.Value);
            _characterStatisticsModel.DailyPacksClaimedCount = intResponse.Value;
        }

        /// <summary>
        /// Last of the six read pairs. DailyPacksClaimedCount ends at the cached value or at 0,
        /// depending on which outcome arrives.
        /// </summary>
        private void OnGetDailyPacksClaimedCountFail(IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Network, "Get daily packs claimed count fail: {0}", errorInfo.HttpStatusCode);
            _characterStatisticsModel.DailyPacksClaimedCount = 0;
        }

        #endregion
    }
}
