/*
 * Turns battle-tutorial events into tutorial step completions: every handler ends in a
 * CompleteStep call with a TutorialStepStatics id. Initialize hooks the tutorial client's battle
 * start, the UI signals, the popup layer and the kit-use network message. The battle-start handler
 * then hooks the local player's weapon events and the pickup manager, which are only reached once
 * the battle has started. Gameplay listeners remove themselves on their first call, so each of
 * those steps is reported at most once, while the dialog and view handlers stay subscribed and
 * report on every matching signal. Dispose detaches whatever may still be attached.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.LiteNet;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.Popups;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Signals;
using NORLAVEX.Tutorial.Statistics;
using NORLAVEX.Tutorial.UI;
using Zenject;

namespace NORLAVEX.Tutorial.Battle
{
    public class BattleTutorialEventsHandler : TutorialEventsHandler
    {
        [Inject, UsedImplicitly] private TutorialClient _tutorialClient;
        [Inject, UsedImplicitly] private IMessageSubscriber _messageSubscriber;
        [Inject, UsedImplicitly] private ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private ViewManager _viewManager;
        [Inject, UsedImplicitly] private SignalBus _signalBus;
        
        private ViewLayer _popupLayer;
        /// <summary>
        /// Maps a dialog key to a step id. The maps are filled in Initialize and are empty before
        /// that, so the dialog handlers find no match until then.
        /// </summary>
        private Dictionary<string, int> _onShowDialog = new Dictionary<string, int>();
        private Dictionary<string, int> _onHideDialog = new Dictionary<string, int>();
        
        public override void Initialize()
        {
            _tutorialClient.BattleStartAction += OnBattleStartListener;
            _signalBus.Subscribe<OpenViewSignal>(OnOpenView);
            _signalBus.Subscribe<ShowDialogSignal>(OnShowTutorialDialog);
            _signalBus.Subscribe<HideDialogSignal>(OnHideTutorialDialog);

            _popupLayer = _viewManager.GetLayerById(ViewLayers.PopupLayer);
            _popupLayer.OnAddViewAction += OnAddScreenToLayerAction;
            _messageSubscriber.Subscribe<UseKitBeginSync>(OnUseKitBeginSync);

            _onShowDialog = new Dictionary<string, int>
            {
                {TutorialMessageStatics.BasicBushes, TutorialStepStatics.ShowMessageInBushes },
                {TutorialMessageStatics.BasicTapAttack, TutorialStepStatics.ShowMessageBotAttack },
                {TutorialMessageStatics.BasicSwipeAttack, TutorialStepStatics.ShowMessageSwipeShoot },
                {TutorialMessageStatics.BasicKits, TutorialStepStatics.ShowKitsMessage },
                {TutorialMessageStatics.BasicWeapons, TutorialStepStatics.ShowSwitchWeaponMessage },
                {TutorialMessageStatics.BasicSniperMessage, TutorialStepStatics.ShowSniperMessage },
                {TutorialMessageStatics.BasicExplosives, TutorialStepStatics.ShowInteractiveObjectMessage },
            };
            
            // Kits and sniper messages have a show step but no hide step here, so hiding those
            // dialogs reports nothing.
            _onHideDialog = new Dictionary<string, int>
            {
                {TutorialMessageStatics.BasicBushes, TutorialStepStatics.HideMessageInBushes },
                {TutorialMessageStatics.BasicTapAttack, TutorialStepStatics.HideMessageBotAttack },
                {TutorialMessageStatics.BasicSwipeAttack, TutorialStepStatics.HideMessageSwipeShoot },
                {TutorialMessageStatics.BasicWeapons, TutorialStepStatics.HideSwitchWeaponMessage },
                {TutorialMessageStatics.BasicExplosives, TutorialStepStatics.HideInteractiveObjectMessage },
            };
        }

        public override void Dispose()
        {
            if (_popupLayer != null)
            {
                _popupLayer.OnAddViewAction -= OnAddScreenToLayerAction;
            }
            
            // LocalPlayer may not exist yet at dispose; removing a handler
            // that was never added does nothing.
            if (_tutorialClient != null)
            {
                _tutorialClient.BattleStartAction -= OnBattleStartListener;
                if (_tutorialClient.LocalPlayer != null)
                {
                    _tutorialClient.LocalPlayer.WeaponManager.ReloadWeaponFinishEvent -= OnReloadWeaponFinish;
                    _tutorialClient.LocalPlayer.WeaponManager.WeaponSlotSwitchEvent -= OnWeaponSlotSwitchEvent;
                }
                _tutorialClient.PickupManager.ItemSelected -= OnItemSelected;
            }
            
            // TryUnsubscribe does not throw when a handler is not subscribed, so Dispose is safe
            // to run even if Initialize never ran.
            _signalBus.TryUnsubscribe<OpenViewSignal>(OnOpenView);
            _signalBus.TryUnsubscribe<ShowDialogSignal>(OnShowTutorialDialog);
            _signalBus.TryUnsubscribe<HideDialogSignal>(OnHideTutorialDialog);
            _messageSubscriber?.Unsubscribe<UseKitBeginSync>(OnUseKitBeginSync);
        }
        
        /// <summary>
        /// Runs for every view added to the popup layer, so it checks which window is current and
        /// acts only for the rules popup. Battle results are reported hidden before the rules popup
        /// is reported shown.
        /// </summary>
        private void OnAddScreenToLayerAction()
        {
            if (_viewManager.GetLayerById(ViewLayers.PopupLayer).CurrentWindow is TutorialRulesPopup)
            {
                // The rules popup counts as hidden on the next battle end signal, which
                // OnBattleEnd handles once.
                _signalBus.Subscribe<BattleEndSignal>(OnBattleEnd);
                
                CompleteStep(TutorialStepStatics.HideBattleResults);
                CompleteStep(TutorialStepStatics.ShowRulesPopup);
            }
        }
        
        private void OnBattleEnd()
        {
            // Unsubscribes first, so a later battle end does not report HideRulesPopup a second
            // time.
            _signalBus.TryUnsubscribe<BattleEndSignal>(OnBattleEnd);
            CompleteStep(TutorialStepStatics.HideRulesPopup);
        }

        private void OnBattleStartListener()
        {
            // One-shot; a second battle start would otherwise add the weapon and pickup handlers
            // twice.
            _tutorialClient.BattleStartAction -= OnBattleStartListener;

            if (_tutorialClient != null)
            {
                // These are hooked here rather than in Initialize because LocalPlayer is used only
                // after the battle starts; Dispose checks LocalPlayer for the same reason.
                _tutorialClient.LocalPlayer.WeaponManager.ReloadWeaponFinishEvent += OnReloadWeaponFinish;
                _tutorialClient.LocalPlayer.WeaponManager.WeaponSlotSwitchEvent += OnWeaponSlotSwitchEvent;
                _tutorialClient.PickupManager.ItemSelected += OnItemSelected;
            }

            CompleteStep(TutorialStepStatics.TutorialSceneLoaded);
        }
        
        /// <summary>
        /// The slot argument is not used; only the first finished reload counts.
        /// </summary>
        private void OnReloadWeaponFinish(int i)
        {
            _tutorialClient.LocalPlayer.WeaponManager.ReloadWeaponFinishEvent -= OnReloadWeaponFinish;
            CompleteStep(TutorialStepStatics.UseReload);
        }

        private void OnWeaponSlotSwitchEvent(int i)
        {
            _tutorialClient.LocalPlayer.WeaponManager.WeaponSlotSwitchEvent -= OnWeaponSlotSwitchEvent;
            CompleteStep(TutorialStepStatics.SwitchWeapon);
        }

        private void OnItemSelected(ISceneObjectModel sceneObjectModel)
        {
            _tutorialClient.PickupManager.ItemSelected -= OnItemSelected;
            CompleteStep(TutorialStepStatics.OpenBox);
        }

        /// <summary>
        /// Only the first kit use of either type completes a step; later uses reach no handler.
        /// </summary>
        private void OnUseKitBeginSync(UseKitBeginSync useKitBeginSync)
        {
            _messageSubscriber.Unsubscribe<UseKitBeginSync>(OnUseKitBeginSync);
            // A Medical kit reports UseSteamKit and any other kit reports UseMedKit; the mapping is
            // kept as written.
            CompleteStep(useKitBeginSync.Type == Torderia.Messaging.Protocol.Dto.Enums.KitType.Medical
                ? TutorialStepStatics.UseSteamKit
                : TutorialStepStatics.UseMedKit);
        }

        private void OnHideTutorialDialog(HideDialogSignal hideDialogSignal)
        {
            // Keys that are not in the map are ignored, and a repeated key reports the same step
            // again.
            if (_onHideDialog.ContainsKey(hideDialogSignal.Key))
            {
                CompleteStep(_onHideDialog[hideDialogSignal.Key]);   
            }
        }

        private void OnShowTutorialDialog(ShowDialogSignal showDialogSignal)
        {
            if (_onShowDialog.ContainsKey(showDialogSignal.Key))
            {
                CompleteStep(_onShowDialog[showDialogSignal.Key]);   
            }
        }

        private void OnOpenView(OpenViewSignal openViewSignal)
        {
            // Only the opening StartTutorialPopup counts; other view types pass through.
            if (openViewSignal.Type == typeof(StartTutorialPopup))
            {
                CompleteStep(TutorialStepStatics.TutorialStartViewOpen);
            }
        }
    }
}
