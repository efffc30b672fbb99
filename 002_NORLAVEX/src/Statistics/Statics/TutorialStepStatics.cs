/*
 * Holds numeric ids for the steps of the tutorial flow, one public static int per step, from the
 * start view through the second craft. The values rise strictly in the order the fields are
 * declared, so comparing two ids tells which step comes first.
 */
namespace NORLAVEX.Statistics.Statics
{
    public static class TutorialStepStatics 
    {
        /// <summary>
        /// Steps are mostly spaced by 10, which leaves gaps where a step can be placed between two
        /// others without renumbering.
        /// </summary>
        public static int TutorialStartViewOpen = 10;
        public static int TutorialStartViewClose = 20;
        public static int TutorialSceneLoaded = 30;
        /// <summary>
        /// 35 sits between 30 and 40, one of the in-between values that break the step of 10.
        /// </summary>
        public static int StartMove = 35;
        public static int FinishMove = 40;
        public static int GetBushes = 50;
        public static int ShowMessageInBushes = 60;
        public static int HideMessageInBushes = 70;
        public static int GetBotDamageArea = 80;
        public static int ShowMessageBotAttack = 90;
        public static int HideMessageBotAttack = 100;
        public static int FirstKillByTap = 110;
        /// <summary>
        /// 110, 111 and 112 number the three tap kills in sequence within one decade.
        /// </summary>
        public static int SecondKillByTap = 111;
        public static int ThirdKillByTap = 112;
        public static int ShowReloadAnimation = 120;
        public static int UseReload = 130;
        /// <summary>
        /// 135 is placed between UseReload at 130 and the swipe message at 140.
        /// </summary>
        public static int FinishMoveBeforeSwipe = 135;
        public static int ShowMessageSwipeShoot = 140;
        public static int HideMessageSwipeShoot = 150;
        public static int FirstKillBySwipe = 160;
        public static int SecondKillBySwipe = 170;
        public static int FinishMoveBeforeAutoWeapon = 180;
        public static int ShowSwitchWeaponMessage = 190;
        public static int HideSwitchWeaponMessage = 200;
        public static int SwitchWeapon = 210;
        public static int FirstKillByAuto = 220;
        public static int TotalKillByAuto = 230;
        // pick up inventory
        public static int FinishMoveBeforePickup = 240;
        public static int OpenBox = 250;
        public static int PickupSteamKitFromBox = 260;
        public static int ShowKitsMessage = 270;
        public static int UseSteamKit = 280;
        /// <summary>
        /// 281 follows UseSteamKit at 280, so both kit uses share that decade.
        /// </summary>
        public static int UseMedKit = 281;
        // interactive objects
        public static int FinishMoveBeforeInteractiveObjects = 290;
        public static int ShowInteractiveObjectMessage = 300;
        public static int HideInteractiveObjectMessage = 310;
        public static int KillFirstInteractiveObject = 320;
        public static int KillAllInteractiveObject = 330;
        public static int FinishMoveBeforePickupSniperWeapon = 340;
        public static int OpenBoxWithSniper = 350;
        public static int PickupSniperWeapon = 360;
        public static int ShowSniperMessage = 370;
        public static int FinishMoveToSniperPosition = 380;
        public static int KillBotBySniper = 390;
        /// <summary>
        /// The ids from 400 to 460 cover the close of the first battle: results, rules popup,
        /// tutorial reward and battle end.
        /// </summary>
        public static int ShowBattleResults = 400;
        public static int HideBattleResults = 410;
        public static int ShowRulesPopup = 420;
        public static int HideRulesPopup = 430;
        public static int ShowTutorialReward = 440;
        public static int HideTutorialReward = 450;
        public static int FirstBattleEnd = 460;
        // craft 
        public static int OpenCraft = 470;
        public static int OpenBlueprintsTab = 480;
        public static int SelectBlueprint = 490;
        public static int BeginFirstCraft = 500;
        public static int FinishFirstCraft = 510;
        // outfit 
        public static int OpenOutfits = 520;
        public static int SelectOutfit = 530;
        public static int DressOutfit = 540;
        /// <summary>
        /// 550 and 560 are declared in the outfit block but are named for the first craft tutorial
        /// popup.
        /// </summary>
        public static int OpenFirstCraftTutorialPopup = 550;
        public static int HideFirstCraftTutorialPopup = 560;
        // shop 
        public static int TapOnCraftArrow = 570;
        public static int ReturnToCraft = 580;
        public static int OpenNotEnoughResourcesPopup = 590;
        public static int OpenShop = 600;
        public static int ShowDealInfo = 610;
        public static int TapBuyInShop = 620;
        public static int OpenPostShopPopup = 630;
        // second battle
        public static int StartSecondBattle = 640;
        public static int ClaimRewardForSecondBattle = 650;
        public static int OpenSecondBattleReward = 660;
        public static int HideSecondBattleReward = 670;
        // second time craft
        public static int BeginSecondCraft = 680;
        public static int FinishSecondCraft = 690;
        public static int OpenSecondCraftPopup = 700;
        public static int HideSecondCraftPopup = 710;

    }
}
