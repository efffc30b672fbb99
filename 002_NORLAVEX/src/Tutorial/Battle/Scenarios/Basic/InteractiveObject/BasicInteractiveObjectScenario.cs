/*
 * Runs the tutorial step that teaches interactive objects: the player is guided to a marked point
 * and then shoots explosive barrels placed at scene markers. On activation it spawns two loot
 * boxes, each holding the small med kit, and four gas barrels whose health is raised to the
 * largest int value so they cannot be destroyed early. Reaching the point triggers OnFinishMove,
 * which locks the joystick, shows a message and sets _waitTap. OnUpdate then waits for any button,
 * unlocks control, shows the barrel arrows and drops every barrel to 1 health. Each barrel's death
 * hides its arrow and advances the counter, and the fourth death finishes the scenario.
 */
using System.Collections.Generic;
using System.Linq;
using Design.Model;
using Design.Model.Entity;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Targets;
using UnityEngine;
using Torderia.Messaging.Protocol.Dto.Base;
using Torderia.Messaging.Protocol.Dto.Enums;
using GameObject = UnityEngine.GameObject;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Basic.InteractiveObject
{
    public class BasicInteractiveObjectScenario : TutorialScenario
    {
        private const string ScenarioPath = "BasicTutorial/InteractiveObjects/";
        /// <summary>
        /// Set only once the move target is reached; OnUpdate does nothing while it is false and
        /// clears it on the first button press, so the unlock runs once.
        /// </summary>
        private bool _waitTap;
        /// <summary>
        /// Counts barrel deaths; each barrel's die handler compares it against 1 and 4.
        /// </summary>
        private int _barrelsCounter;
        private const float TargetRadius = 4f;
        private const int TotalBarrels = 4;
        private const string BigMedKitAssetName = "uk_M01";
        private const string SmallMedKitAssetName = "uk_M02";

        /// <summary>
        /// Both arrays are indexed by the counter passed to CreateBarrel, so slot i of each belongs
        /// to the barrel at marker Barrel_i.
        /// </summary>
        private readonly GameObject[] _barrelsPointers = new GameObject[TotalBarrels];
        private readonly TargetSelectableView[] _barrels = new TargetSelectableView[TotalBarrels];

        public BasicInteractiveObjectScenario(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        public override TutorialScenarioType Type => TutorialScenarioType.InteractiveObject;

        protected override void OnActivate()
        {
            // Scene markers are found by full hierarchy path under ScenarioPath, e.g.
            // "BasicTutorial/InteractiveObjects/TargetPoint".
            var targetPointTransform = GameObject.Find(ScenarioPath + "TargetPoint").transform;
            TutorialViewManager.ShowItemOnMap(targetPointTransform.position, TargetRadius);
            TutorialViewManager.TutorialMovePointer.StartPointTo(targetPointTransform.position, TargetRadius, 0f);
            // Subscribed after the pointer starts; OnFinishMove removes the handler on its first
            // call.
            TutorialViewManager.TutorialMovePointer.FinishPoint += OnFinishMove;
            
            var boxPos1 = GameObject.Find(ScenarioPath + "LootBox_0").transform.position;
            CreatePickupBoxWithMedKit(boxPos1, SmallMedKitAssetName);
            
            var boxPos2 = GameObject.Find(ScenarioPath + "LootBox_1").transform.position;
            CreatePickupBoxWithMedKit(boxPos2, SmallMedKitAssetName);
            
            for (var i = 0; i < TotalBarrels; i++)
            {
                CreateBarrel(i, GameObject.Find(ScenarioPath + "Barrel_" + i).transform.position);
            }
        }

        protected override void OnUpdate(float deltaTime)
        {
            if (!_waitTap) return;
            if (AnyButtonPressed())
            {
                _waitTap = false;
                TutorialViewManager.HideMessage(true);
                TutorialViewManager.JoystickControlView.BlockControl = false;
                EnablePointersOnObjects();
                for (var i = 0; i < _barrels.Length; i++)
                {
                    // The barrels were created with huge health, so setting it to 1 here makes a
                    // single hit lethal, and only after the player has dismissed the message.
                    _barrels[i].Target.DestroyableController.DestroyableModel.Health.Value = 1f;
                }
            }
        }

        protected override void OnFinishStep(bool succeed)
        {
        }

        private void CreateBarrel(int counter, Vector3 position)
        {
            var id = TutorialClient.CreateGasBarrel(position);
            var barrel = TutorialClient.GetDestroyable(id);
            // Max health is raised together with health so the barrel survives stray hits before
            // the tap unlock.
            barrel.DestroyableModel.Health.Value = int.MaxValue;
            barrel.DestroyableModel.MaxHealth.Value = int.MaxValue;
            // The selectable view is taken from the first child of the barrel's target container.
            var targetView = barrel.DestroyableView.TargetContainer.GetChild(0).GetComponent<TargetSelectableView>();
            _barrels[counter] = targetView;
            // The lambda captures counter, so each barrel hides its own arrow; that arrow is
            // assigned just below, while the barrel's health is still too high for it to die.
            targetView.Target.DestroyableController.DestroyableModel.DieEvent += () =>
            {
                _barrelsPointers[counter].SetActive(false);
                _barrelsCounter++;
                // The first death completes the first-object step; the fourth completes the
                // all-objects step and ends the scenario.
                if (_barrelsCounter == 1) TutorialEventHandler.CompleteStep(TutorialStepStatics.KillFirstInteractiveObject);
                if (_barrelsCounter == 4)
                {
                     TutorialEventHandler.CompleteStep(TutorialStepStatics.KillAllInteractiveObject);
                    FinishScenario();
                }
            };
            _barrelsPointers[counter] = TutorialViewManager.AddCharacterArrow(targetView.CanvasContainer, 0f);
            _barrelsPointers[counter].SetActive(false);
        }

        private void CreatePickupBoxWithMedKit(Vector3 position, string medKitAssetName)
        {
           // Finds the med kit definition by asset name; if there is no match, only an error is
           // logged and no box is spawned.
           var medKit = DesignSnapshot.MedicalKits.FirstOrDefault(s => s.AssetName == medKitAssetName);
            
            if (medKit != null)
            {
                // The kit type is always Medical, whichever asset name is passed in.
                var kitDto = TutorialClient.ServerSimulation.CreateKitDto(medKit.Id, KitType.Medical);
                var pickUpItems = new List<Torderia.Messaging.Protocol.Dto.Base.GameObject>();
                pickUpItems.Add(kitDto);
                TutorialClient.ServerSimulation.CreateBox(position, pickUpItems);
            }
            else Debug.LogError("Cant find medkit with assetname - " + medKitAssetName);
        }

        private void OnFinishMove()
        {
            TutorialEventHandler.CompleteStep(TutorialStepStatics.FinishMoveBeforeInteractiveObjects);
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;
            TutorialViewManager.HideItemPointerOnMap(null);
            // The joystick stays locked while the explosives message is shown and is unlocked by
            // OnUpdate after a tap.
            TutorialViewManager.JoystickControlView.BlockControl = true;
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter,TutorialMessageStatics.BasicExplosives,
                new TutorialDialogModel(new Vector3(0f, 75f, 0f), new Vector2(900f, 250f)));
            _waitTap = true;
        }

        private void EnablePointersOnObjects()
        {
            for (var i = 0; i < _barrelsPointers.Length; i++)
            {
                if(_barrelsPointers[i] != null)
                {
                    _barrelsPointers[i].SetActive(true);
                }
            }
        }
    }
}
