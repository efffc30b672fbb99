/*
 * Declares the factory for battle and lobby UI pieces: battle stats, the health slider, info and
 * ammo items, notifications, reload and damage displays, quest items, winner tags, ping, kill
 * feed, squad views and the booster status bar. Most methods take no arguments and return a
 * concrete view or presenter. The few with parameters take a parent transform, a player name or a
 * player id.
 */
using NORLAVEX.Battle.Screens;
using NORLAVEX.Battle.Squad.UI;
using NORLAVEX.Battle.UI;
using NORLAVEX.Lobby.Screens.Quests;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.UI.Game;
using NORLAVEX.UI.Game.BattleStats;
using NORLAVEX.UI.Game.HUD;
using NORLAVEX.UI.Game.ToastNotification;
using NORLAVEX.UI.Game.ToastNotification.Kill;
using NORLAVEX.UI.Screens;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Factory
{
    public interface IUiFactory
    {
        BattleStatsView CreateBattleStats();
        IHealthSlider CreateHealthSlider();
        IInfoView CreateInfoView();
        Image CreateAmmoItem();
        UnitNotification CreateUnitNotification();
        WeaponReloadBehaviour CreateWeaponReloadBehaviour();
        DamagePointsComponent CreateDamagePointsComponent();
        ISpectatorCounter CreateSpectatorCounter();
        WorkshopStatItem CreateWorkshopStatItem();
        /// <summary>
        /// Returns the same WorkshopStatItem type as CreateWorkshopStatItem, so callers tell the
        /// two apart only by the method they call.
        /// </summary>
        WorkshopStatItem CreateOutfitStatItem();
        Battle.SceneObjects.SceneObjectSelection CreateSceneObjectSelection();
        IToastNotificationView CreateToastNotification();
        IQuestItemView CreateQuestItemView(Transform parenTransform);
        WinnerTag CreateWinnerTag(string playerName);
        PlayerBetNotification CreatePlayerBetNotification(int playerId);
        PingPresenter CreatePingPresenter();
        KillFeedView CreateKillFeedView();
        LobbyBackgroundPresenter CreateLobbyBackgroundPresenter();
        NORLAVEX.Battle.Squad.UI.SquadViewPresenter CreateSquadViewPresenter();
        NORLAVEX.Battle.Squad.UI.SquadHealthBarViewPresenter CreateSquadHealthBarElement(Transform parentTransform);
        TeamGuidePresenter CreaTeamGuidePresenter(Transform parent);
        UI.Game.BoosterStatusBar CreateBoosterStatusBar();
    }
}
