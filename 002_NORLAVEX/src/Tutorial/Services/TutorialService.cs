/*
 * Keeps the local record of finished tutorial scenarios in step with the server. GetStatus loads
 * the server's completed scenarios into the shared progress model. Complete adds a scenario there
 * only after the server accepts it. IsCompletedTutorial and IsCompletedLobbyTutorial answer from
 * that model without any network call. CompleteBattle is guarded by the profile's
 * TutorialCompleted flag instead. Failures are only logged, and no failure callback reaches the
 * caller.
 */
using System;
using System.Collections.Generic;
using Design.Model.Enums;
using Loging;
using Newtonsoft.Json.Utilities;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Tutorial.Rest.Api;
using NORLAVEX.Tutorial.Rest.Proxies;
using NORLAVEX.Tutorial.Model;
using Zenject;
using JetBrains.Annotations;

namespace NORLAVEX.Tutorial.Services
{
    public class TutorialService
    {
        #region Dependency Injection
		
        [Inject, UsedImplicitly] private ITutorialProxy _tutorialProxy;
        [Inject, UsedImplicitly] private IPingProxy _pingProxy;
        [Inject, UsedImplicitly] private TutorialProgressModel _tutorialProgressModel;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;

        #endregion

        public void GetStatus(Action<bool> onSuccess)
        {
            // On success the reply's scenarios are appended before onSuccess receives the server's
            // overall completed flag; on failure onSuccess is never called.
            _tutorialProxy.GetStatus(responce =>
            {
                _tutorialProgressModel.ProgressModel.AddRange(responce.CompletedScenarios);
                onSuccess?.Invoke(responce.Completed);
            }, (code) =>
            {
                 LogService.Log(this, LogType.Network, $"Get tutorial status fail, httpStatusCode: {code}");
            });
        }


        /// <summary>
        /// The profile flag is set before the request is sent and cleared again if the request
        /// fails, so a later call in this session retries it.
        /// </summary>
        public void CompleteBattle(bool skipped, Action onComplete)
        {
            // Once the flag is set, later calls skip the server and run onComplete at once.
            if (_lobbyProfileModel.TutorialCompleted)
            {
                onComplete.Invoke();
                return;
            }
            
            _lobbyProfileModel.TutorialCompleted = true;
            
            _tutorialProxy.CompleteBattle(skipped, () =>
            {
                onComplete?.Invoke();
            }, (code) =>
            {
                _lobbyProfileModel.TutorialCompleted = false;
                LogService.Log(this, LogType.Network, $"Complete tutorial fail, httpStatusCode: {code}");
            });
        }


        public void Complete(TutorialScenario tutorialScenario, Action onComplete)
        {
            // The local model changes only on success. On failure onComplete is not called and
            // IsCompletedTutorial keeps returning false for this scenario.
            _tutorialProxy.Complete(tutorialScenario, () =>
            {
                _tutorialProgressModel.ProgressModel.Add(tutorialScenario);
                onComplete.Invoke();
            }, (code) =>
            {
                LogService.Log(this, LogType.Network, $"Complete tutorial fail, httpStatusCode: {code}");
            });
        }


        public void Ping()
        {
            // Success does nothing and failure is only logged; the caller gets no result either
            // way.
            _pingProxy.Ping(() =>
            {
            }, (code) =>
            {
                LogService.Log(this, LogType.Network, $"Ping fail, httpStatusCode: {code}");
            });
        }

        public bool IsCompletedTutorial(TutorialScenario scenario)
        {
            return _tutorialProgressModel.ProgressModel.Contains(scenario);
        }

        public bool IsCompletedLobbyTutorial()
        {
            // Depends only on the size of the progress collection, not on which scenarios it
            // holds; a collection of 5 reads as not complete.
            return _tutorialProgressModel.ProgressModel.Count == 6;
        }
    }
}
