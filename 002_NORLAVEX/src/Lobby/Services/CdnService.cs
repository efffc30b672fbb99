using System;
using System.IO;
using System.Xml;
using JetBrains.Annotations;
using Loging;
using Newtonsoft.Json;
using NORLAVEX.Battle.Network;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Rest.Cdn;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Services;
using NORLAVEX.Utils;
using SmartLocalization;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    /// <summary>
    /// Downloads the design data and the localization catalogue from the file server. A downloaded
    /// file is kept in persistentDataPath with its etag in PlayerPrefs, and asked for again by that
    /// etag, so an unchanged file is not sent twice. Each file fires its Loaded signal when it is at
    /// hand and its Ready signal once applied: the design snapshot created from it (and the client's
    /// DebugSettings set), the catalogue added to the LanguageManager. A file that can't be read fires
    /// LoadingFailSignal.
    /// </summary>
    public sealed class CdnService : ICdnService
    {
        public const string DesignModelFileName = "design_snapshot.json";
        public const string LocalizationFileName = "localization.xml";
        private const string EtagKeyPrefix = "CdnEtag.";

        [Inject, UsedImplicitly] private ICdnProxy _cdnProxy;
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        public void LoadDesignModel()
        {
            Load(DesignModelFileName, OnDesignModelLoaded);
        }

        public void LoadLocalization()
        {
            Load(LocalizationFileName, OnLocalizationLoaded);
        }

        private void Load(string fileName, Action<string> onLoaded)
        {
            var cachePath = Path.Combine(Application.persistentDataPath, fileName);
            var etagKey = EtagKeyPrefix + fileName;
            var etag = File.Exists(cachePath) ? PlayerPrefs.GetString(etagKey, string.Empty) : string.Empty;

            _cdnProxy.LoadFile(fileName, etag, response =>
            {
                string text;
                if (response.NotModified)
                {
                    text = File.ReadAllText(cachePath);
                }
                else
                {
                    text = response.Text;
                    File.WriteAllText(cachePath, text);
                    PlayerPrefs.SetString(etagKey, response.Etag ?? string.Empty);
                }

                onLoaded(text);
            }, errorInfo =>
            {
                LogService.Error(this, LogType.Network, "Loading {0} failed: {1}", fileName, errorInfo.HttpStatusCode);
            });
        }

        private void OnDesignModelLoaded(string text)
        {
            _signalBus.Fire<DesignModelLoadedSignal>();

            Design.Model.DesignSnapshot model;
            try
            {
                model = DesignSnapshotJson.Parse(text);
            }
            catch (JsonException e)
            {
                Fail(DesignModelFileName, e);
                return;
            }

            _designSnapshot.Create(model);
            AttributesCalculator.Init(model);
            LobbyAttributesCalculator.Init(model);
            DebugSettings.Instance.Settings = model.DebugSettings ?? new Design.Model.Entity.Settings.DebugSettings();

            _signalBus.Fire<DesignModelReadySignal>();
        }

        private void OnLocalizationLoaded(string text)
        {
            _signalBus.Fire<LocalizationLoadedSignal>();

            try
            {
                LanguageManager.Instance.AppendLanguageWithTextData(text);
            }
            catch (XmlException e)
            {
                Fail(LocalizationFileName, e);
                return;
            }

            LanguageManager.Instance.ChangeLanguage(LocalizationHelper.Iso ?? LocalizationHelper.DefaultIso);
            _signalBus.Fire<LocalizationReadySignal>();
        }

        private void Fail(string fileName, Exception e)
        {
            LogService.Error(this, LogType.Network, "Bad file {0}: {1}", fileName, e.Message);
            _signalBus.Fire<LoadingFailSignal>();
        }
    }
}
