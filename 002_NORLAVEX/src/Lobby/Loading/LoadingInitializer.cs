/*
 * Counts six steps across a signal-driven load: endpoints, sign-in, then four parallel requests
 * whose flags Step checks before leaving for the Lobby scene. Each handler records its result and
 * calls Step, which reports progress and, once all four flags are set, marks the run done and
 * loads the scene. StartLoading resets every counter and flag, so a retry after LoadingFailSignal
 * runs the whole chain again from the endpoints.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Loading.LoadingRules;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Tutorial.Services;
using Zenject;

namespace NORLAVEX.Lobby.Loading
{
    /// <summary>
    /// The Loading scene's flow: endpoints, then sign-in, then the design data, the localization, the
    /// profile and the tutorial progress together; when all four are in, the Lobby scene is loaded.
    /// LoadingProgressSignal reports the percentage as steps complete; a network error on the way fires
    /// LoadingFailSignal (its popup offers the retry). StartLoadGameSignal starts the flow again.
    /// </summary>
    public sealed class LoadingInitializer : IInitializable, IDisposable
    {
        private const string LobbyScene = "Lobby";
        /// <summary>
        /// One step per handled signal: endpoints, sign-in, design, localization, profile and
        /// tutorial. Progress is steps * 100 / 6 in integer math, so 1 step gives 16, 3 give 50 and
        /// 6 give 100.
        /// </summary>
        private const int StepCount = 6;

        [Inject, UsedImplicitly] private readonly IMetadataService _metadataService;
        [Inject, UsedImplicitly] private readonly ICdnService _cdnService;
        [Inject, UsedImplicitly] private readonly ICharacterService _characterService;
        [Inject, UsedImplicitly] private readonly TutorialService _tutorialService;
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private readonly ZenjectSceneLoader _sceneLoader;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private int _steps;
        private bool _designModelReady;
        private bool _localizationReady;
        private bool _profileLoaded;
        private bool _tutorialLoaded;
        /// <summary>
        /// Set once the Lobby scene load starts. After that, Step ignores late responses and
        /// network errors no longer raise the fail popup.
        /// </summary>
        private bool _done;

        public void Initialize()
        {
            // The subscriptions come before the first StartLoading so that signals fired while the
            // first request runs are heard.
            _signalBus.Subscribe<StartLoadGameSignal>(StartLoading);
            _signalBus.Subscribe<EndpointsReadySignal>(OnEndpointsReady);
            _signalBus.Subscribe<PlayerAuthenticatedSignal>(OnPlayerAuthenticated);
            _signalBus.Subscribe<DesignModelReadySignal>(OnDesignModelReady);
            _signalBus.Subscribe<LocalizationReadySignal>(OnLocalizationReady);
            _signalBus.Subscribe<LobbyProfileLoadedSignal>(OnProfileLoaded);
            _signalBus.Subscribe<NetworkErrorSignal>(OnNetworkError);

            StartLoading();
        }

        public void Dispose()
        {
            // TryUnsubscribe does not throw for a handler that is not subscribed.
            _signalBus.TryUnsubscribe<StartLoadGameSignal>(StartLoading);
            _signalBus.TryUnsubscribe<EndpointsReadySignal>(OnEndpointsReady);
            _signalBus.TryUnsubscribe<PlayerAuthenticatedSignal>(OnPlayerAuthenticated);
            _signalBus.TryUnsubscribe<DesignModelReadySignal>(OnDesignModelReady);
            _signalBus.TryUnsubscribe<LocalizationReadySignal>(OnLocalizationReady);
            _signalBus.TryUnsubscribe<LobbyProfileLoadedSignal>(OnProfileLoaded);
            _signalBus.TryUnsubscribe<NetworkErrorSignal>(OnNetworkError);
        }

        private void StartLoading()
        {
            _steps = 0;
            _designModelReady = false;
            _localizationReady = false;
            _profileLoaded = false;
            _tutorialLoaded = false;
            _done = false;
            _signalBus.Fire(new LoadingProgressSignal {Progress = 0});
            // Only the endpoints are requested here; everything else waits for their signal.
            _metadataService.GetEndpoints();
        }

        private void OnEndpointsReady()
        {
            Step();
            // Sign-in is requested through a signal, and its answer arrives as
            // PlayerAuthenticatedSignal.
            _signalBus.Fire<AuthenticateSignal>();
        }

        private void OnPlayerAuthenticated()
        {
            // The four requests start together and may answer in any order. Only the four flags,
            // not the step count, decide when loading ends.
            Step();
            _cdnService.LoadDesignModel();
            _cdnService.LoadLocalization();
            _characterService.GetProfile();
            _tutorialService.GetStatus(OnTutorialLoaded);
        }

        private void OnDesignModelReady()
        {
            _designModelReady = true;
            Step();
        }

        private void OnLocalizationReady()
        {
            _localizationReady = true;
            Step();
        }

        private void OnProfileLoaded()
        {
            _profileLoaded = true;
            Step();
        }

        /// <summary>
        /// The status tells whether the battle tutorial is done; the profile keeps it, so it is not
        /// completed again.
        /// </summary>
        private void OnTutorialLoaded(bool completed)
        {
            // Stored before Step so the profile holds the value by the time the final step loads
            // the Lobby.
            _lobbyProfileModel.TutorialCompleted = completed;
            _tutorialLoaded = true;
            Step();
        }

        private void OnNetworkError()
        {
            if (!_done)
            {
                _signalBus.Fire<LoadingFailSignal>();
            }
        }

        private void Step()
        {
            if (_done)
            {
                return;
            }

            // Min keeps a repeated signal from pushing the progress past 100.
            _steps = System.Math.Min(_steps + 1, StepCount);
            _signalBus.Fire(new LoadingProgressSignal {Progress = _steps * 100 / StepCount});

            if (_designModelReady && _localizationReady && _profileLoaded && _tutorialLoaded)
            {
                _done = true;
                // Replaces the current scenes with Lobby and binds the active scene's name into
                // the Lobby container.
                new SingleLoadRule(LobbyScene).Load(_sceneLoader);
            }
        }
    }
}
