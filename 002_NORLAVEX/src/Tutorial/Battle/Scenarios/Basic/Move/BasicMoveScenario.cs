/*
 * Runs the first movement lesson. On activation it unlocks the joystick, hides the inventory,
 * minimap, weapon switch and weapon slots, shows the joystick hint and records where the player
 * stands. Each update then checks whether the player has left that spot. On the first move it
 * reports the start-move step and starts a pointer to a scene target. When the pointer reports
 * arrival, it reports the finish-move step and finishes once the map marker is hidden.
 * `_isActivated` keeps `OnUpdate` idle until the start position exists, and `_completeMove` makes
 * the first-move branch run once.
 */
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.UI.Game.Inventory;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Basic.Move
{
	public class BasicMoveScenario : TutorialScenario
	{
		private Vector3 _startPosition;
		private bool _completeMove;
		private bool _isActivated;

		public BasicMoveScenario(ScenarioData scenarioData) : base(scenarioData)
		{
		}

		public override TutorialScenarioType Type => TutorialScenarioType.MoveStep;

		protected override void OnActivate()
		{
			TutorialViewManager.JoystickControlView.BlockControl = false;
			TutorialViewManager.JoystickControlView.SetSelectedSlot(1);
			// Skipped when no `InventoryView` is found in the scene.
			Object.FindObjectOfType<InventoryView>()?.gameObject?.SetActive(false);
			TutorialViewManager.SetActiveMinimap(false);
			TutorialViewManager.ShowControls(JoystickControlEnum.Joystick);
			TutorialViewManager.ShowAnimation(TutorialAnimationType.MoveJoystick);
			// Baseline for the movement check in `OnUpdate`.
			_startPosition = TutorialClient.LocalPlayer.View.Transform.position;

			TutorialViewManager.JoystickControlView.WeaponSwitchButton.enabled = false;
			TutorialViewManager.JoystickControlView.FirstWeaponSlot.gameObject.SetActive(false);
			TutorialViewManager.JoystickControlView.SecondWeaponSlot.gameObject.SetActive(false);
			// Set last, so `OnUpdate` only compares against a recorded start position.
			_isActivated = true;
		}

		protected override void OnFinishScenario()
		{
			// Removes the arrival handler that `ShowPosition` adds after the first move.
			TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;

			_completeMove = false;
			base.OnFinishScenario();
		}

		protected override void OnFinishStep(bool succeed)
		{
			
		}

		protected override void OnUpdate(float deltaTime)
		{
			if (_completeMove)
			{
				return;
			}

			if (!_isActivated)
			{
				return;
			}

			// Any drift over a thousandth of a unit counts as moving; for example, stepping 0.5
			// units away passes the test on that frame.
			if (Vector3.Distance(TutorialClient.LocalPlayer.View.Transform.position, _startPosition) > 0.001f)
			{
				TutorialEventHandler.CompleteStep(NORLAVEX.Statistics.Statics.TutorialStepStatics.StartMove);
				TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
				// Set before `ShowPosition`, so later frames return early and the arrival handler
				// is added only once.
				_completeMove = true;
				ShowPosition();
			}
		}

		private void ShowPosition()
		{
			// `GameObject.Find` treats the slash as a parent/child path in the scene hierarchy.
			string path = "BasicTutorial/MoveToPoint";
			var targetPosition = GameObject.Find(path).transform;
			TutorialViewManager.ShowItemOnMap(targetPosition.position, 2f, true);
			TutorialViewManager.TutorialMovePointer.StartPointTo(targetPosition, 2f, 0.4f);
			TutorialViewManager.TutorialMovePointer.FinishPoint += OnFinishMove;
		}

		private void OnFinishMove()
		{
			TutorialEventHandler.CompleteStep(NORLAVEX.Statistics.Statics.TutorialStepStatics.FinishMove);
			// `FinishScenario` is passed as the callback, so the scenario ends only after the map
			// marker is hidden.
			TutorialViewManager.HideItemPointerOnMap(FinishScenario);
		}
	}
}
