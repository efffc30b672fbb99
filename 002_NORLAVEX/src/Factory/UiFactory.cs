/*
 * Builds UI and battle view objects from prefab resources. Each path joins a folder prefix ("UI/"
 * or "Prefabs/Battle/") with a prefab name, so UiPath + HealthSlider gives "UI/HealthSlider".
 * Objects are created either through the DiContainer's InstantiatePrefabResourceForComponent,
 * which also injects the new instance, or through the Instantiate helper inherited from
 * BaseFactory. Some objects go under the view manager's current canvas and some under a transform
 * the caller passes. The rest get no parent here. A few are initialised with an argument before
 * being returned.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Squad.UI;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.UI.Game.BattleStats;
using JetBrains.Annotations;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.Screens;
using NORLAVEX.Battle.UI;
using NORLAVEX.Lobby.Screens.Quests;
using NORLAVEX.UI.Game;
using NORLAVEX.UI.Game.HUD;
using NORLAVEX.UI.Game.ToastNotification;
using NORLAVEX.UI.Game.ToastNotification.Kill;
using NORLAVEX.UI.Screens;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Factory
{
    public class UiFactory : BaseFactory, IUiFactory
    {
        /// <summary>
        /// Prefix used only for the DamagePointsComponent, SquadViewPresenter and
        /// SquadHealthBarElement prefabs.
        /// </summary>
        private const string BattlePrefabsPath = "Prefabs/Battle/";
        private const string UiPath = "UI/";
        /// <summary>
        /// Several constants share names with the component types they load. In an expression such
        /// as UiPath + BattleStatsView the name binds to the string constant, while as a generic
        /// argument it binds to the type.
        /// </summary>
        private const string BattleStatsView = "BattleStats";
        private const string HealthSlider = "HealthSlider";
        private const string InfoView = "InfoView";
        private const string AmmoItem = "AmmoItem";
        private const string WeaponReload = "WeaponReload";
        private const string DamagePointsComponent = "DamagePointsComponent";
        private const string SpectatorCounter = "SpectatorCounter";
        private const string UnitNotification = "UnitNotification";
        private const string SceneObjectSelection = "SceneObjectSelection";
        private const string WinnerTag = "WinnerTag";
        private const string PlayerBetNotification = "PlayerBetNotification";
        private const string PingPresenter = "PingPresenter";
        private const string KillFeedView = "KillFeedView";
        private const string LobbyBackgroundPresenter = "LobbyBackgroundPresenter";
        private const string SquadViewPresenter = "SquadViewPresenter";
        private const string SquadHealthBarElement = "SquadHealthBarElement";
        /// <summary>
        /// Unlike the other names, this holds a full resource path and is used without a prefix.
        /// </summary>
        private const string TeamGuidePresenter = "Prefabs/Screens/TeamGuidePresenter";
        private const string BoosterStatusBar = "BoosterStatusBar";

        [Inject][UsedImplicitly]
        private readonly IViewManager _viewManager;

        [Inject][UsedImplicitly]
        private readonly DiContainer _container; 
        
        public BattleStatsView CreateBattleStats()
        {
            // Creating through the container injects the view's dependencies and places it under
            // whichever canvas the view manager currently holds.
            var view = _container.InstantiatePrefabResourceForComponent<BattleStatsView>(
                UiPath + BattleStatsView, _viewManager.CurrentCanvas.transform);

            // Scale is forced to (1,1,1) after parenting, so the view keeps prefab size under the
            // canvas whatever scale instantiation left.
            view.transform.localScale = Vector3.one;

            return view;
        }

        public IHealthSlider CreateHealthSlider()
        {
            // No parent is passed, so the caller must place the slider in the hierarchy.
            return Instantiate<HealthSlider>(UiPath + HealthSlider);
        }

        public IInfoView CreateInfoView()
        {
            return Instantiate<InfoView>(UiPath + InfoView);
        }

        public DamagePointsComponent CreateDamagePointsComponent()
        {
            return _container.InstantiatePrefabResourceForComponent<DamagePointsComponent>(BattlePrefabsPath + DamagePointsComponent);
        }

        public ISpectatorCounter CreateSpectatorCounter()
        {
            return _container.InstantiatePrefabResourceForComponent<SpectatorCounter>(UiPath + SpectatorCounter);
        }

        public Image CreateAmmoItem()
        {
            return Instantiate<Image>(UiPath + AmmoItem);
        }


        public UnitNotification CreateUnitNotification()
        {
            return Instantiate<UnitNotification>(UiPath + UnitNotification);
        }

        public WeaponReloadBehaviour CreateWeaponReloadBehaviour()
        {
            var weaponReload = Instantiate<WeaponReloadBehaviour>(UiPath + WeaponReload);
            // The reload behaviour receives this factory, giving it access to these creation
            // methods.
            weaponReload.ApplyFactory(this);
            return weaponReload;
        }

        public IToastNotificationView CreateToastNotification()
        {
            // The prefab name is an inline literal here rather than a constant, and the toast is
            // parented to the current canvas.
            return _container.InstantiatePrefabResourceForComponent<ToastNotificationView>(UiPath + "ToastNotification", _viewManager.CurrentCanvas.transform);
        }

        public WorkshopStatItem CreateWorkshopStatItem()
        {
            return Instantiate<WorkshopStatItem>("Prefabs/Items/WorkshopStatItem");
        }

        public WorkshopStatItem CreateOutfitStatItem()
        {
            return Instantiate<WorkshopStatItem>("Prefabs/Items/OutfitStatItem");
        }

        public SceneObjectSelection CreateSceneObjectSelection()
        {
            return Instantiate<SceneObjectSelection>(UiPath + SceneObjectSelection);
        }

        public IQuestItemView CreateQuestItemView(Transform parenTransform)
        {
            // The quest item is parented to the caller's transform and injected by the container.
            return _container.InstantiatePrefabResourceForComponent<QuestItemView>("Prefabs/Screens/Quests/QuestItem",
                parenTransform);
        }

        public WinnerTag CreateWinnerTag(string playerName)
        {
            var winnerTag = Instantiate<WinnerTag>(UiPath + WinnerTag);
            // The tag holds the player name before the caller receives it.
            winnerTag.Init(playerName);
            return winnerTag;
        }

        public PlayerBetNotification CreatePlayerBetNotification(int playerId)
        {
            // Created through the container for injection, then bound to the given player id.
            var bet = _container.InstantiatePrefabResourceForComponent<PlayerBetNotification>(UiPath + PlayerBetNotification);
            bet.Init(playerId);
            return bet;
        }

        public PingPresenter CreatePingPresenter()
        {
            return Instantiate<PingPresenter>(UiPath + PingPresenter);
        }

        public KillFeedView CreateKillFeedView()
        {
            var killFeedView = Instantiate<KillFeedView>(UiPath + KillFeedView, _viewManager.CurrentCanvas.transform);
            // SetAsFirstSibling moves the feed to index 0 under the canvas. UI draws children in
            // order, so the feed renders behind the canvas's other children.
            killFeedView.transform.SetAsFirstSibling();
            return killFeedView;
        }

        public LobbyBackgroundPresenter CreateLobbyBackgroundPresenter()
        {
            var presenter = _container.InstantiatePrefabResourceForComponent<LobbyBackgroundPresenter>(UiPath + LobbyBackgroundPresenter, _viewManager.CurrentCanvas.transform);
            // Same first-sibling placement as the kill feed, keeping the background behind other
            // canvas content.
            presenter.transform.SetAsFirstSibling();
            return presenter;
        }

        public SquadViewPresenter CreateSquadViewPresenter()
        {
            var presenter = _container.InstantiatePrefabResourceForComponent<SquadViewPresenter>(BattlePrefabsPath + SquadViewPresenter, _viewManager.CurrentCanvas.transform);
            // The squad view also goes first under the canvas, behind the other UI there.
            presenter.transform.SetAsFirstSibling();
            return presenter;
        }

        public SquadHealthBarViewPresenter CreateSquadHealthBarElement(Transform parentTransform)
        {
            // Uses the battle prefab folder and the caller's parent, so each health bar lands in
            // the container the caller supplies.
            return Instantiate<SquadHealthBarViewPresenter>(BattlePrefabsPath + SquadHealthBarElement, parentTransform);
        }

        public TeamGuidePresenter CreaTeamGuidePresenter(Transform parent)
        {
            // Uses the full-path constant directly, with injection and the caller's parent.
            return _container.InstantiatePrefabResourceForComponent<TeamGuidePresenter>(TeamGuidePresenter, parent);
            
        }

        public BoosterStatusBar CreateBoosterStatusBar()
        {
            // Like the slider and ping presenter, this gets no parent here.
            return Instantiate<BoosterStatusBar>(UiPath + BoosterStatusBar);
        }
    }
}
