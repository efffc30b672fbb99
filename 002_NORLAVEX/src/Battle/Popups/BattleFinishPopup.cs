/*
 * Shows the end-of-battle result and decides what the player does next. OnInit turns on one panel:
 * win, solo loss, squad loss or squad end. It picks the panel from the room's game mode and the
 * Winner and IsTeamBattleEnd flags of the finished model. It then fills in the place, the player
 * count and a line saying how the player died, and hands the model to the results container. The
 * continue button either returns to the lobby or opens the spectator popup for the current mode. A
 * spectate-disconnect signal, subscribed only while the popup is enabled, forces the lobby path.
 */
using System;
using System.Linq;
using Design.Model.Enums;
using JetBrains.Annotations;
using SolmeVex.Audio;
using SmartLocalization;
using SmartLocalization.Scripts;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Popups.BattleFinish;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Battle.Spectator;
using NORLAVEX.Battle.Statistics;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Room;
using NORLAVEX.Lobby.Signals;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Battle.Popups
{
    public class BattleFinishPopup : WindowPresenter<BattleFinish.BattleFinishPopUpModel>
    {
        #region constants

        /// <summary>
        /// Localization keys. The two safezone keys are turned into text and passed as the
        /// description's arguments, while Suicide is passed as a key to UpdateValue.
        /// </summary>
        private const string SafezoneName = "Battle.BattleFinishPopup.SafezoneName";
        private const string SafezoneWeapon = "Battle.BattleFinishPopup.SafezoneWeapon";
        private const string Suicide = "Battle.BattleFinishPopup.Results.Suicide";

        #endregion
        
        #region injects

        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly IBattleSpectatorManager _battleSpectatorManager;
        [Inject, UsedImplicitly] private readonly IGameStatisticsService _gameStatisticsService;
        [Inject, UsedImplicitly] private readonly IRoomModel _roomModel;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        #endregion

        /// <summary>
        /// Returns an empty string while Data is null; once data is set, the win or lose sound
        /// follows BattleFinishedModel.Winner.
        /// </summary>
        protected override string OpenSound
        {
            get
            {
                if (Data == null) return string.Empty;
                return Data.BattleFinishedModel.Winner ? "battle_finish_open_win" : "battle_finish_open_lose";
            }
        }

        #region fields

        private Transform _winTransform;
        
        //solo
        private Transform _soloEndTransform;
        private TextMeshProUGUI _yourPlace;
        private TextMeshProUGUI _totalCount;
        private ILocalizedText _soloLoseDescriptionText;
        
        //squad
        private Transform _squadEndTransform;
        private ILocalizedText _squadEndDescriptionText;
        
        //squad lose
        private Transform _squadLoseTransform;
        private ILocalizedText _squadLoseDescriptionText;
        
        private BattlesResultsContainer _battlesResultsContainer;
        private Button _continueButton;
        /// <summary>
        /// Set only by OnSpectateDisconnect and read in OnContinueButtonClick; nothing in this
        /// class clears it.
        /// </summary>
        private bool _disconnected;

        #endregion
        
        /// <summary>
        /// Every field used by OnEnable, OnInit and SetKillerName is filled here by its path in the
        /// view hierarchy, so those methods depend on this binding.
        /// </summary>
        public override void BindComponents()
        {
            BindComponent("Win", out _winTransform);
            
            //Solo
            BindComponent("SoloEnd", out _soloEndTransform);
            BindComponent("SoloEnd/YourPlace", out _yourPlace);
            BindComponent("SoloEnd/TotalCount", out _totalCount);
            BindComponent("SoloEnd/SoloEndDescription", out _soloLoseDescriptionText);

            //Squad
            BindComponent("SquadEnd", out _squadEndTransform);
            BindComponent("SquadEnd/SquadEndDescription", out _squadEndDescriptionText);
            
            //Squad lose
            BindComponent("SquadLose", out _squadLoseTransform);
            BindComponent("SquadLose/SquadLoseDescription", out _squadLoseDescriptionText);
            
            BindComponent("BattlesResultsContainer", out _battlesResultsContainer);
            BindComponent("ContinueButton", out _continueButton);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
            // The listener and the signal subscription added here are removed in OnDisable, so
            // each enable adds exactly one of each.
            _continueButton.onClick.AddListener(OnContinueButtonClick);
            _signalBus.Subscribe<SpectateDisconnectSignal>(OnSpectateDisconnect);
        }

        protected override void OnDisable()
        {
            _continueButton.onClick.RemoveListener(OnContinueButtonClick);
            // TryUnsubscribe is used instead of Unsubscribe so a missing subscription does not
            // throw.
            _signalBus.TryUnsubscribe<SpectateDisconnectSignal>(OnSpectateDisconnect);
            
            base.OnDisable();
        }

        /// <summary>
        /// Only activates panels and never hides any, so the panels not chosen keep whatever active
        /// state they already had.
        /// </summary>
        protected override void OnInit()
        {
            AudioManager.TransitionTo("UiSnapshot", 3f);
            
            if (_roomModel.GameMode == GameMode.Solo)
            {
                if (Data.BattleFinishedModel.Winner)
                {
                    _winTransform.gameObject.SetActive(true);
                }
                else
                {
                    _soloEndTransform.gameObject.SetActive(true);
                    // On a solo loss, Order is shown as the place with the room's player count
                    // after a slash; for example, Order 5 with PlayerCount 20 shows "5" and "/20".
                    _yourPlace.text = Data.BattleFinishedModel.Order.ToString();
                    _totalCount.text = $"/{_roomModel.PlayerCount.Value}";
                    SetKillerName(_soloLoseDescriptionText);
                }
            }
            else
            {
                if (Data.BattleFinishedModel.Winner)
                {
                    _winTransform.gameObject.SetActive(true);
                }
                else if (Data.BattleFinishedModel.IsTeamBattleEnd)
                {
                    _squadLoseTransform.gameObject.SetActive(true);
                    SetKillerName(_squadLoseDescriptionText);
                }
                else
                {
                    _squadEndTransform.gameObject.SetActive(true);
                    SetKillerName(_squadEndDescriptionText);
                }
            }

            _battlesResultsContainer.Initialize(Data.BattleFinishedModel);
        }

        /// <summary>
        /// Grenades are looked up by id among accessory objects and every other category among
        /// weapons; the matched item's localized name field is then resolved through
        /// LanguageManager.
        /// </summary>
        private string GetWeaponName(int designId, WeaponCategory weaponCategory)
        {
            string name;
            if (weaponCategory == WeaponCategory.Grenade)
                name = LanguageManager.Instance.GetTextValue(_designSnapshot.AccessoryObjects.FirstOrDefault(o => o.Id == designId)?.GetLocalizationField(LocalizationField.Name));
            else name = LanguageManager.Instance.GetTextValue(_designSnapshot.Weapons.FirstOrDefault(o => o.Id == designId)?.GetLocalizationField(LocalizationField.Name));
            return name;
        }

        private void SetKillerName(ILocalizedText descriptionText)
        {
            // With no kill data the description is left unchanged, so a loss panel can show
            // without a killer line.
            if (Data.PlayerKilledModel == null) return;
            switch (Data.PlayerKilledModel.ImpactType)
            {
                case Torderia.Messaging.Protocol.Dto.Enums.ImpactType.SelfDestroy:
                    descriptionText.UpdateValue(Suicide);
                    break;
                //по зоне
                case Torderia.Messaging.Protocol.Dto.Enums.ImpactType.Safezone:
                    descriptionText.UpdateArgs(LanguageManager.Instance.GetTextValue(SafezoneName),
                        LanguageManager.Instance.GetTextValue(SafezoneWeapon));
                    break;
                //по интерактивному объекту
                case Torderia.Messaging.Protocol.Dto.Enums.ImpactType.InteractiveObject:
                    // A direct cast, so an ImpactOfDeath whose type does not match ImpactType
                    // throws InvalidCastException.
                    var impactOfInteractive = (ImpactOfInteractiveObject) Data.PlayerKilledModel.ImpactOfDeath;

                    // When the interactive object's Killer is the victim, the suicide text is
                    // shown instead of a name and object.
                    if (Data.PlayerKilledModel.Victim == impactOfInteractive.Killer)
                    {
                        descriptionText.UpdateValue(Suicide);
                        break;
                    }

                    // The object name comes from the design snapshot's interactive objects,
                    // matched on ObjectDesignId.
                    var weaponName = LanguageManager.Instance.GetTextValue(_designSnapshot.InteractiveObjects
                        .FirstOrDefault(o => o.Id == impactOfInteractive.ObjectDesignId)
                        ?.GetLocalizationField(LocalizationField.Name));
                    // The description receives two arguments: the trimmed killer name and the
                    // object name.
                    descriptionText.UpdateArgs(impactOfInteractive.Killer.DestroyableModel.Name.Trim(), weaponName);
                    break;
                case Torderia.Messaging.Protocol.Dto.Enums.ImpactType.Player:
                    // For a player kill, the weapon name comes from GetWeaponName, so the weapon
                    // category decides which design list is searched.
                    var impact = (ImpactOfPlayer) Data.PlayerKilledModel.ImpactOfDeath;
                    var name = GetWeaponName(impact.KillerWeaponId, impact.WeaponCategory);
                    descriptionText.UpdateArgs(impact.Killer.DestroyableModel.Name.Trim(), name);
                    break;
                default:
                    // Any impact type other than suicide, safezone, interactive object or player
                    // reaches here and throws, so a new server-side impact type must get its own case
                    // before it can reach this popup.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Any one of four conditions sends the player to the lobby: a disconnect in the finished
        /// model, at most one player alive, a spectate disconnect, or a tutorial battle. Only when
        /// none holds does spectating open.
        /// </summary>
        private void OnContinueButtonClick()
        {
            if (Data.BattleFinishedModel.Disconnect)
            {
                LoadLobby();
                return;
            }

            // With one or no players alive, the popup goes to the lobby instead of opening a
            // spectator view.
            if (_gameStatisticsService.GetAliveCount() <= 1)
            {
                LoadLobby();
                return;
            }

            if (_disconnected)
            {
                LoadLobby();
                return;
            }

            if (Data.BattleFinishedModel.IsTutorial)
            {
                LoadLobby();
                return;
            }
            
            if (_roomModel.GameMode == GameMode.Solo)
            {
                // The spectator popup type follows the room's game mode, the same test OnInit uses
                // to pick the panel.
                ViewFacade.SetView<SoloBattleSpectatorPopup>(ViewLayers.PopupLayer);
            }
            else
            {
                ViewFacade.SetView<SquadBattleSpectatorPopup>(ViewLayers.PopupLayer);
            }
            
            // Returns audio to the battle snapshot only on the spectating path; LoadLobby makes no
            // audio change.
            AudioManager.TransitionTo("BattleSnapshot", 0.5f);
        }

        /// <summary>
        /// Closes the popup first, then fires BattleEndSignal with Disconnect and DealDamage taken
        /// from the spectator manager's UserBattleResult, not from this popup's data.
        /// </summary>
        private void LoadLobby()
        {
            Close();
            _signalBus.Fire(new BattleEndSignal
            {
                Disconnect = _battleSpectatorManager.UserBattleResult.Disconnect,
                TotalDamage = _battleSpectatorManager.UserBattleResult.DealDamage
            });
        }

        /// <summary>
        /// Only records the disconnect; nothing happens until the continue button is pressed.
        /// </summary>
        private void OnSpectateDisconnect() => _disconnected = true;
    }
}
