/*
 * Teaches picking up and using a steam kit. Activation shows the combat controls and subscribes to
 * pickup and kit-use messages, pickup selection events and the scene-object spawn signal. It then
 * asks the simulated server for a box holding one steam kit at a scene anchor. The first spawn
 * signal starts a move pointer to the spawned object, and the pickup animation appears while the
 * item is selected before pickup. A pickup sets `_isPicked`, which silences the selection
 * handlers, and shows a kits message. After a tap, `OnUpdate` adds the kit buttons. Starting a
 * steam kit blocks controls, and ending it unblocks them and finishes the scenario.
 */
using System.Linq;
using Design.Model.Entity;
using Torderia.Messaging.Protocol.Dto.Enums;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using NORLAVEX.Tutorial.UI;
using NORLAVEX.UI.Game.Inventory;
using NORLAVEX.UI.Game.Inventory.Pickup;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Basic.PickupSteamKit
{
	public class BasicPickupSteamKitScenario : TutorialScenario
	{
		/// <summary>
		/// Prefix for scene anchors of this lesson, joined with "LootBoxPoint" in `OnActivate`.
		/// </summary>
		private const string ScenarioPath = "BasicTutorial/SteamKit/";
		private const string SpeedKitAssetName = "uk_S03";
		/// <summary>
		/// Map highlight radius, used by both the spawn and the deselect paths.
		/// </summary>
		private const float TargetRadius = 1f;

		/// <summary>
		/// Kept so `OnItemDeselected` can mark the box again after the player steps away from it.
		/// </summary>
		private Vector3 _lootBoxPosition;

		private bool _waitTap;
		private bool _isPicked;

		public BasicPickupSteamKitScenario(ScenarioData scenarioData) : base(scenarioData)
		{
		}

		public override TutorialScenarioType Type => TutorialScenarioType.PickupSteamkit;

		protected override void OnActivate()
		{
			TutorialViewManager.ShowControls(
				JoystickControlEnum.Joystick,
				JoystickControlEnum.FireButton,
				JoystickControlEnum.SwitchWeaponButton,
				JoystickControlEnum.FirstWeaponSlot,
				JoystickControlEnum.SecondWeaponSlot,
				JoystickControlEnum.Reload);

			TutorialClient.MessageSubscriber.Subscribe<PickupItemSync>(OnPickupItem);
			TutorialClient.MessageSubscriber.Subscribe<UseKitBeginSync>(OnUseKitBeginSync);
			TutorialClient.MessageSubscriber.Subscribe<UseKitEndNotify>(OnUseKitEnd);

			TutorialClient.PickupManager.ItemSelected += OnItemSelected;
			TutorialClient.PickupManager.ItemDeselected += OnItemDeselected;

			// Subscribed before `CreatePickupBox` runs, so a spawn signal raised during box
			// creation is already handled.
			TutorialViewManager.SignalBus.Subscribe<SpawnSceneObjectSignal>(OnSpawnSceneObject);

			_lootBoxPosition = GameObject.Find(ScenarioPath + "LootBoxPoint").transform.position;
			CreatePickupBox(_lootBoxPosition);
		}

		protected override void OnFinishStep(bool succeed)
		{
			
		}

		/// <summary>
		/// The spawn signal is not removed here, because `OnSpawnSceneObject` removes itself on its
		/// first call.
		/// </summary>
		protected override void OnFinishScenario()
		{
			TutorialClient.MessageSubscriber.Unsubscribe<UseKitBeginSync>(OnUseKitBeginSync);
			TutorialClient.MessageSubscriber.Unsubscribe<UseKitEndNotify>(OnUseKitEnd);
			TutorialClient.MessageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItem);

			TutorialClient.PickupManager.ItemSelected -= OnItemSelected;
			TutorialClient.PickupManager.ItemDeselected -= OnItemDeselected;

			base.OnFinishScenario();
		}

		protected override void OnUpdate(float deltaTime)
		{
			if (!_waitTap)
			{
				return;
			}

			if (AnyButtonPressed())
			{
				_waitTap = false;
				TutorialViewManager.HideMessage(true);
				// Unlike the activation set, this adds the medical kit and steam kit buttons,
				// shown only once the kit has been picked up.
				TutorialViewManager.ShowControls(
					JoystickControlEnum.Joystick,
					JoystickControlEnum.SwitchWeaponButton,
					JoystickControlEnum.FireButton,
					JoystickControlEnum.FirstWeaponSlot,
					JoystickControlEnum.SecondWeaponSlot,
					JoystickControlEnum.Reload,
					JoystickControlEnum.MedicalKit,
					JoystickControlEnum.SteamKit);

				TutorialViewManager.ShowAnimation(TutorialAnimationType.KitButton);
			}
		}

		private void OnSpawnSceneObject(SpawnSceneObjectSignal sceneObjectsignal)
		{
			// The spawned container's transform serves as the move pointer target below.
			Transform transform = sceneObjectsignal.SceneObjectContainer.transform;

			// Removed straight away, so only the first spawn signal after activation is handled.
			TutorialViewManager.SignalBus.TryUnsubscribe<SpawnSceneObjectSignal>(OnSpawnSceneObject);
			PickupWindowPresenter pickupWindowPresenter = Object.FindObjectOfType<PickupWindowPresenter>();
			// If the pickup window is already open when the box appears, the player is standing at
			// it. This branch then does what `OnItemSelected` does instead of showing a map
			// marker.
			if (pickupWindowPresenter != null && pickupWindowPresenter.View.gameObject.activeSelf)
			{
				TutorialEventHandler.CompleteStep(TutorialStepStatics.FinishMoveBeforePickup);
				TutorialViewManager.HideItemPointerOnMap();
				TutorialViewManager.ShowAnimation(TutorialAnimationType.Pickup);
			}
			else
			{
				TutorialViewManager.ShowItemOnMap(transform.position, TargetRadius, true);
			}

			// The pointer starts in both branches.
			TutorialViewManager.TutorialMovePointer.StartPointTo(transform);
		}

		private void CreatePickupBox(Vector3 position)
		{
			// Throws if no steam kit has this asset name, because FirstOrDefault's null is left
			// unchecked.
			int kitId = DesignSnapshot.SteamKits.FirstOrDefault(s => s.AssetName == SpeedKitAssetName).Id;
			// Builds a steam-type kit DTO from the id found above.
			var medKit = TutorialClient.ServerSimulation.CreateKitDto(kitId, KitType.Steam);
			var medList = new System.Collections.Generic.List<Torderia.Messaging.Protocol.Dto.Base.GameObject> {medKit};

			// The box holds exactly that one kit.
			TutorialClient.ServerSimulation.CreateBox(position, medList);
		}

		private void OnPickupItem(PickupItemSync pickupItemSync)
		{
			// Set first, so selection events around the pickup no longer change the animation or
			// map marker.
			_isPicked = true;
			TutorialEventHandler.CompleteStep(TutorialStepStatics.PickupSteamKitFromBox);
			TutorialViewManager.TutorialMovePointer.Hide();
			TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
			TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, TutorialMessageStatics.BasicKits,
				new TutorialDialogModel(new Vector3(0, 85, 0), new Vector2(700, 240)));
			_waitTap = true;
		}

		private void OnUseKitBeginSync(UseKitBeginSync useKitBeginSync)
		{
			// Other kit types are ignored and the subscription stays in place.
			if (useKitBeginSync.Type == KitType.Steam)
			{
				TutorialViewManager.JoystickControlView.BlockControl = true;
				// Only the first steam kit use is handled.
				TutorialClient.MessageSubscriber.Unsubscribe<UseKitBeginSync>(OnUseKitBeginSync);
				TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
			}
		}

		private void OnUseKitEnd(UseKitEndNotify useKitEndNotify)
		{
			if (useKitEndNotify.Type == KitType.Steam)
			{
				TutorialViewManager.JoystickControlView.BlockControl = false;
				// Unsubscribes here; OnFinishScenario's later unsubscribe finds nothing left.
				TutorialClient.MessageSubscriber.Unsubscribe<UseKitEndNotify>(OnUseKitEnd);
				FinishScenario();
			}
		}

		/// <summary>
		/// Fires only before pickup; afterwards `_isPicked` makes both selection handlers return at
		/// once.
		/// </summary>
		private void OnItemSelected(ISceneObjectModel sceneObjectModel)
		{
			if (_isPicked)
			{
				return;
			}

			TutorialEventHandler.CompleteStep(TutorialStepStatics.FinishMoveBeforePickup);
			TutorialViewManager.HideItemPointerOnMap();
			TutorialViewManager.ShowAnimation(TutorialAnimationType.Pickup);
		}

		private void OnItemDeselected()
		{
			if (_isPicked)
			{
				return;
			}

			TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
			// Restores the marker at the stored box position, with the same radius as the spawn
			// path.
			TutorialViewManager.ShowItemOnMap(_lootBoxPosition, TargetRadius, true);
		}
	}
}
