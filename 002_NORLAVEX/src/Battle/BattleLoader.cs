/*
 * Answers room-entry and tutorial-entry signals by loading the "TransitionLoading" scene. Each
 * load binds a load rule that only TransitionLoadingInstaller receives. A room entry gets a single
 * rule naming "FindRoom". A tutorial entry gets a multiple rule naming the current map's scene and
 * then "BattleTutorial". Initialize must run before those signals fire, and Dispose removes both
 * handlers.
 */
using System;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Lobby.Loading.LoadingRules;
using NORLAVEX.Lobby.Signals.Room;
using NORLAVEX.Lobby.Room;
using NORLAVEX.Lobby.Installer;
using UnityEngine.SceneManagement;
using Zenject;

namespace NORLAVEX.Battle
{
    public sealed class BattleLoader : IInitializable, System.IDisposable
    {
        [Inject]
        [UsedImplicitly]
        private ZenjectSceneLoader _sceneLoader;

        [Inject]
        [UsedImplicitly]
        private IRoomModel _roomModel; 

        [Inject] 
        [UsedImplicitly]
        private SignalBus _signalBus;
        
        public void Initialize()
        {
            _signalBus.Subscribe<RoomEnterSignal>(OnBattleLoad);
            _signalBus.Subscribe<TutorialEnterSignal>(OnTutorialLoad);
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<RoomEnterSignal>(OnBattleLoad);
            _signalBus.TryUnsubscribe<TutorialEnterSignal>(OnTutorialLoad);
        }

        private void OnBattleLoad()
        {
            // Single mode replaces every loaded scene with TransitionLoading. The lambda adds
            // bindings to the new scene's container before its installers run.
            _sceneLoader.LoadScene("TransitionLoading", LoadSceneMode.Single, container =>
            { 
                container.BindInterfacesAndSelfTo<SingleLoadRule>()
                    .FromInstance(new SingleLoadRule("FindRoom"))
                    .WhenInjectedInto<TransitionLoadingInstaller>();
            });            
        }
        
        private void OnTutorialLoad()
        {
            _sceneLoader.LoadScene("TransitionLoading", LoadSceneMode.Single, container =>
            {
                container.BindInterfacesAndSelfTo<MultipleLoadRule>()
                    .FromInstance(new MultipleLoadRule(GetSceneName(), "BattleTutorial"))
                    .WhenInjectedInto<TransitionLoadingInstaller>();
            });
        }
        
        private string GetSceneName()
        {
            // The map's AssetName serves as a scene name. It is read when the tutorial signal
            // arrives, not when the loader starts.
            return _roomModel.Map.Value.AssetName;
        }
    }
}
