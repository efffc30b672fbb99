/*
 * Runs the battle part of the tutorial: a queue of scenarios chosen by the static IsBasicTutorial
 * flag and played one at a time, plus per-frame safe zone damage and a periodic ping to the
 * tutorial service. Battle start opens StartTutorialPopup. The start signal then dequeues the
 * first scenario, and each scenario's completion event dequeues the next. An empty queue or a skip
 * signal completes the tutorial. Completion asks TutorialService to record the battle. Its
 * callback builds a winning result, finishes the battle through TutorialClient, and shows
 * TutorialRulesPopup when the battle end signal arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Torderia.Messaging.Protocol.Dto;
using NORLAVEX.Battle;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.LiteNet;
using NORLAVEX.Battle.SceneObjects.Domain;
using NORLAVEX.Battle.Spectator;
using NORLAVEX.Battle.Statistics;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Room;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Tutorial.Battle.Popups;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.Scenarios.Attack;
using NORLAVEX.Tutorial.Battle.Scenarios.Basic.AutoWeapon;
using NORLAVEX.Tutorial.Battle.Scenarios.Basic.InteractiveObject;
using NORLAVEX.Tutorial.Battle.Scenarios.Basic.KillByTap;
using NORLAVEX.Tutorial.Battle.Scenarios.Basic.Move;
using NORLAVEX.Tutorial.Battle.Scenarios.Basic.PickupSteamKit;
using NORLAVEX.Tutorial.Battle.Scenarios.Basic.Sniper;
using NORLAVEX.Tutorial.Battle.Scenarios.Basic.SwipeShot;
using NORLAVEX.Tutorial.Battle.Scenarios.Bushes;
using NORLAVEX.Tutorial.Battle.Scenarios.BotAgressive;
using NORLAVEX.Tutorial.Battle.Scenarios.EnhancedShoot;
using NORLAVEX.Tutorial.Battle.Scenarios.Inventory;
using NORLAVEX.Tutorial.Battle.Scenarios.Kill;
using NORLAVEX.Tutorial.Battle.Scenarios.SafeZone;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Services;
using NORLAVEX.Tutorial.Signals;
using NORLAVEX.Tutorial.Statistics;
using UnityEngine;
using Zenject;
using Design.Model.Enums;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.UI.Game.BattleStats;
using Object = UnityEngine.Object;
using Transform = Torderia.Messaging.Protocol.Dto.Simple.Transform;
using Vector2 = Torderia.Messaging.Protocol.Dto.Simple.Vector2;

namespace NORLAVEX.Tutorial.Battle
{
    public class TutorialManager : ITickable, IDisposable
    {
        /// <summary>
        /// Static. It is read in Initialize and in the field initializer for
        /// _safezoneDamageInterval, so it must be set before the manager is created to affect both.
        /// </summary>
        public static bool IsBasicTutorial = true;
        
        /// <summary>
        /// Outside the basic tutorial, this is the fixed health taken on each safe zone tick.
        /// </summary>
        private const float SafeZoneAttackDuration = 10f;
        /// <summary>
        /// Seconds of scaled game time between Ping calls in Tick.
        /// </summary>
        private const float PingTime = 210f;

        /// <summary>
        /// Holds the scenarios not yet started. _currenTutorialScenario is the running one; it is
        /// null before the first scenario starts and again after completion.
        /// </summary>
        private Queue<ITutorialScenario> _tutorialScenarios;
        private ITutorialScenario _currenTutorialScenario;

        [Inject, UsedImplicitly] private TutorialService _tutorialService;
        [Inject, UsedImplicitly] private IBattleManager _battleManager;
        [Inject, UsedImplicitly] private ViewManager _viewManager;
        [Inject, UsedImplicitly] private IBattleSpectatorManager _battleSpectatorManager;
        [Inject, UsedImplicitly] private GameStatisticsService _gameStatisticsService;
        [Inject, UsedImplicitly] private ITutorialEventHandler _tutorialEventHandler;
        [Inject, UsedImplicitly] private IRoomModel _roomModel;
        [Inject, UsedImplicitly] private SignalBus _signalBus;
        [Inject, UsedImplicitly] protected IDesignSnapshot DesignSnapshot { get; }
        [Inject, UsedImplicitly] protected TutorialClient TutorialClient { get; }
        [Inject, UsedImplicitly] protected ITutorialViewManager TutorialViewManager { get; }
        
        private float _lastSyncTime;
        /// <summary>
        /// Fixed at construction from IsBasicTutorial: a safe zone tick every 3 seconds in the
        /// basic tutorial and every 0.5 seconds otherwise.
        /// </summary>
        private readonly float _safezoneDamageInterval = IsBasicTutorial ? 3f : 0.5f;
        /// <summary>
        /// Per-tick damage for the basic tutorial. It is computed on the first damaging tick, and
        /// zero means it has not been computed yet.
        /// </summary>
        private int _safezoneDamage;
        private float _pingTimer = PingTime;
        private float _timeInTutorial;

        /// <summary>
        /// Zenject calls this after injection, so the injected fields and properties are ready
        /// here.
        /// </summary>
        [Inject]
        public void Initialize()
        {
            _roomModel.Clear();
            _tutorialScenarios = new Queue<ITutorialScenario>();

            var scenarioData = new ScenarioData(TutorialClient, DesignSnapshot, TutorialViewManager, _viewManager, _tutorialEventHandler);

            // Enqueue order is play order, since NextScenario dequeues first in, first out.
            if (IsBasicTutorial)
            {
                _tutorialScenarios.Enqueue(new BasicMoveScenario(scenarioData));
                _tutorialScenarios.Enqueue(new BasicBushScenario(scenarioData));
                _tutorialScenarios.Enqueue(new BasicKillByTapScenario(scenarioData));
                _tutorialScenarios.Enqueue(new BasicSwipeShotScenario(scenarioData));
                _tutorialScenarios.Enqueue(new BasicAutoWeaponScenario(scenarioData));
                _tutorialScenarios.Enqueue(new BasicPickupSteamKitScenario(scenarioData));
                _tutorialScenarios.Enqueue(new BasicInteractiveObjectScenario(scenarioData));
                _tutorialScenarios.Enqueue(new BasicSniperScenario(scenarioData));
            }
            else
            {
                _tutorialScenarios.Enqueue(new GreetingScenario(scenarioData));
                _tutorialScenarios.Enqueue(new MoveTutorialScenario(scenarioData));
                _tutorialScenarios.Enqueue(new AttackScenario(scenarioData));
                _tutorialScenarios.Enqueue(new KillScenario(scenarioData));
                _tutorialScenarios.Enqueue(new EnhanceShootScenario(scenarioData));
                _tutorialScenarios.Enqueue(new InventoryScenario(scenarioData));
                _tutorialScenarios.Enqueue(new SafeZoneScenario(scenarioData));
                _tutorialScenarios.Enqueue(new StealthZoneScenario(scenarioData));
            }

            TutorialClient.BattleStartAction += OnBattleStartListener;
            _signalBus.Subscribe<StartTutorialSignal>(OnStartTutorial);
            _signalBus.Subscribe<SkipBattleTutorialSignal>(OnSkipTutorial);
        }
        
        /// <summary>
        /// The completion handler is attached before Activate, so a scenario that finishes inside
        /// Activate still advances the queue. Once the queue is empty, each further call completes
        /// the tutorial again.
        /// </summary>
        public void NextScenario()
        {
            if (_tutorialScenarios.Count > 0)
            {
                _currenTutorialScenario = _tutorialScenarios.Dequeue();
                _currenTutorialScenario.OnScenarioComplete += OnScenarioComplete;
                _currenTutorialScenario.Activate();
                Debug.Log($"Active step {_currenTutorialScenario.GetType()}");
            }
            else
            {
                Debug.Log("Battle Tutorial finished.");
                CompleteFirstBattleTutorial();
            }
        }

        public void Tick()
        {
            // Scaled game time spent in the tutorial, reported later as TimeInBattle.
            _timeInTutorial += Time.deltaTime;
            _currenTutorialScenario?.Update(Time.deltaTime);

            // Pressing L starts the next scenario the same way the start signal does. Outside the
            // basic tutorial, that includes spawning another shotgun.
            if (Input.GetKeyDown(KeyCode.L))
            {
                ActivateTutorialScenario();
            }

            // This interval is measured in real time since startup, so time scale does not affect
            // it; the scenario update and ping timer use scaled deltaTime instead.
            if (TutorialClient.SafezoneManager.IsActivated && Time.realtimeSinceStartup - _lastSyncTime > _safezoneDamageInterval)
            {
                _lastSyncTime = Time.realtimeSinceStartup;

                if (TutorialClient.SafezoneManager.UserGetDamage(TutorialClient.LocalPlayer.View.MoveTransform.position))
                {
                    if (IsBasicTutorial)
                    {
                        // Damage is roughly 2% of the health at the first damaging tick, rounded
                        // up, and is reused afterwards; with 300 health that is about 6 per tick.
                        if (_safezoneDamage == 0)
                        {
                            _safezoneDamage = Mathf.CeilToInt(TutorialClient.LocalPlayer.Model.Health.Value - TutorialClient.LocalPlayer.Model.Health.Value * 0.98f);
                        }
                        
                        // Damage is skipped once health is at or below the per-tick amount, so in
                        // the basic tutorial the zone never takes the player to zero.
                        if (TutorialClient.LocalPlayer.Model.Health.Value > _safezoneDamage)
                        {
                            TutorialClient.LocalPlayer.Model.Health.Value -= _safezoneDamage;
                            // Health is lowered directly, then the damage notification is raised
                            // separately with no attacker and zero for the third argument.
                            TutorialClient.LocalPlayer.DestroyableModel.NotifyDamageTaken(null, _safezoneDamage, 0f, HitType.Standard);
                        }
                    }
                    else
                    {
                        // Traced from 50 health: 40, 30, 20, 10, then 10 is not above 11 and
                        // damage stops, leaving the player alive.
                        if (TutorialClient.LocalPlayer.Model.Health.Value > 11f)
                        {
                            TutorialClient.LocalPlayer.Model.Health.Value -= SafeZoneAttackDuration;
                            TutorialClient.LocalPlayer.DestroyableModel.NotifyDamageTaken(null, SafeZoneAttackDuration, 0f, HitType.Standard);
                        }
                    }
                }
            }

            _pingTimer -= Time.deltaTime;

            // The timer resets to PingTime after each ping. _tutorialService may be null, hence
            // the null-conditional call.
            if (_pingTimer <= 0f)
            {
                _pingTimer = PingTime;
                _tutorialService?.Ping();
            }
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<StartTutorialSignal>(OnStartTutorial);
            _signalBus.TryUnsubscribe<SkipBattleTutorialSignal>(OnSkipTutorial);
            // BattleEndSignal is subscribed only after completion; TryUnsubscribe covers the case
            // where it never was.
            _signalBus.TryUnsubscribe<BattleEndSignal>(OnBattleEnd);
        }
        
        private void OnStartTutorial()
        {
            // One-shot, so a repeated start signal does not start another scenario.
            _signalBus.TryUnsubscribe<StartTutorialSignal>(OnStartTutorial);
            ActivateTutorialScenario();
        }

        /// <summary>
        /// A skip completes the tutorial at once with skipped set, without running the remaining
        /// scenarios.
        /// </summary>
        private void OnSkipTutorial() => CompleteFirstBattleTutorial(skipped: true);

        private void OnBattleStartListener()
        {
            TutorialClient.BattleStartAction -= OnBattleStartListener;
            
            // Hides the scene's battle stats view for the whole tutorial; this assumes one exists,
            // since the result is used without a check.
            Object.FindObjectOfType<BattleStatsView>().gameObject.SetActive(false);
            
            TutorialViewManager.Prewarm();
            // The scenarios start once the player closes the opening popup.
            TutorialViewManager.ViewFacade.OpenPopup<StartTutorialPopup>();
        }

        private void ActivateTutorialScenario()
        {
            if (!IsBasicTutorial)
            {
                // Outside the basic tutorial, a shotgun is placed at a scene marker before each
                // call starts a scenario.
                var shotgunPos = GameObject.Find("TutorialLogic/ShotgunSpawn").transform.position;
                CreateShotgun(shotgunPos);
            }
            
            NextScenario();
        }

        private void OnScenarioComplete(TutorialScenarioType type)
        {
            // Detaches before NextScenario replaces _currenTutorialScenario, so a finished
            // scenario cannot advance the queue again.
            _currenTutorialScenario.OnScenarioComplete -= OnScenarioComplete;
            Debug.Log($"Scenario complete {_currenTutorialScenario.GetType()}");
            NextScenario();
        }

        private void OnTutorialComplete()
        {
            // The tutorial result is always a first-place win with zero rating. Time comes from
            // _timeInTutorial and damage from the server simulation.
            _battleSpectatorManager.UserBattleResult = new BattleFinishModel
            {
                IsTutorial = true,
                Winner = true, 
                Order = 1,
                Kills = _gameStatisticsService.GetDeathCount(),
                DealDamage = TutorialClient.ServerSimulation.PlayerDamageDeal,
                TimeInBattle = TimeSpan.FromSeconds(_timeInTutorial),
                Rating = 0 
            };
        
            // The battle manager's own battle-end subscription is switched off before the battle
            // is finished; this class then listens for BattleEndSignal itself to show the rules
            // popup.
            _battleManager.SetBattleEndSubscribe(false);
            TutorialClient.FinishBattle(_battleSpectatorManager.UserBattleResult);
            _signalBus.Subscribe<BattleEndSignal>(OnBattleEnd);
        }
        
        private void OnBattleEnd(BattleEndSignal closeViewSignal)
        {
            // Once: the rules popup takes the player to the lobby itself.
            _signalBus.TryUnsubscribe<BattleEndSignal>(OnBattleEnd);
            TutorialViewManager.ViewFacade.SetView<TutorialRulesPopup>(ViewLayers.PopupLayer);
        }

        private void CreateShotgun(Vector3 shotgunPos)
        {
            // Takes the first shotgun in design data; none there would make shotgun null
            // and the next line throws.
            var shotgun = DesignSnapshot.Weapons.FirstOrDefault(weapon => weapon.Category == WeaponCategory.Shotgun);
            var weaponId = shotgun.Id;
            var weaponDto = TutorialClient.ServerSimulation.CreateWeaponDto(weaponId);
            // The shotgun spawns with no charged ammo.
            weaponDto.ChargedAmmo = 0;
            // Scene x and z become the protocol's 2D position; the height is dropped.
            weaponDto.Transform = new Transform(new Vector2(shotgunPos.x, shotgunPos.z));

            // The new model is added to a SceneObjectSpawnSync message, and its runtime id is
            // mapped to the design entry before the message is sent.
            var spawnObjectsSync = TutorialClient.MessageSyncNotifier.GetMessage<SceneObjectSpawnSync>();
            var weaponModel = new WeaponModel(weaponDto, TutorialClient.ServerSimulation.SceneId);
            spawnObjectsSync.SceneObjects.Add(weaponModel);
            TutorialClient.ServerSimulation.WeaponsRuntimeIds.Add(weaponModel.RuntimeId, shotgun);
            TutorialClient.MessageSyncNotifier.Send(spawnObjectsSync);
        }
            
        private void CompleteFirstBattleTutorial(bool skipped = false)
        {
            // Clearing the current scenario stops Tick from updating it. The result and battle
            // finish follow in OnTutorialComplete, which TutorialService calls back.
            TutorialViewManager.HideSkipButton();
            _currenTutorialScenario = null;
            
            _tutorialService.CompleteBattle(skipped, OnTutorialComplete);
            
            // Tells listeners the battle tutorial is done and whether it was skipped.
            _signalBus.Fire(new CompleteBattleTutorialSignal
            {
                Skipped = skipped
            });
        }
    }
}
