/*
 * Shows the explosives message and waits for any button press. It then closes the message and
 * looks up the scene object named by the constructor's path. If the player is already within 2
 * units of it, the scenario finishes at once. Otherwise the object is marked on the map with a
 * move pointer, and arrival unsubscribes, hides the marker and finishes. `_waitTap` limits
 * `OnUpdate` to that single tap.
 */
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using NORLAVEX.Tutorial.UI;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Basic.Move
{
	public class BasicMoveToScenario : TutorialScenario
	{
		/// <summary>
		/// Resolved with `GameObject.Find` only when the tap arrives, not at construction.
		/// </summary>
		private readonly string _moveToPath;
		private bool _waitTap;

		public BasicMoveToScenario(ScenarioData scenarioData, string moveToPath) : base(scenarioData)
		{
			_moveToPath = moveToPath;
		}

		public override TutorialScenarioType Type => TutorialScenarioType.MoveStep;

		protected override void OnActivate()
		{
			_waitTap = true;
			TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, TutorialMessageStatics.BasicExplosives,
				new TutorialDialogModel(new Vector3(0, 75, 0), new Vector2(900, 250)));
		}

		protected override void OnFinishStep(bool succeed)
		{

		}

		protected override void OnUpdate(float deltaTime)
		{
			if (!_waitTap)
			{
				return;
			}

			if (AnyButtonPressed())
			{
				// Cleared first, so a button still held on the next frame does not run
				// `ShowMoveTo` again.
				_waitTap = false;
				TutorialViewManager.HideMessage(true);
				ShowMoveTo();
			}
		}

		protected override void OnFinishScenario()
		{
			TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;
			base.OnFinishScenario();
		}

		private void ShowMoveTo()
		{
			var targetPosition = GameObject.Find(_moveToPath).transform;

			// A player 1.5 units from the target finishes straight away without any pointer; at 3
			// units the map marker and pointer are shown instead.
			if (Vector3.Distance(TutorialClient.LocalPlayer.View.Transform.position, targetPosition.position) < 2)
			{
				FinishScenario();
			}
			else
			{
				TutorialViewManager.ShowItemOnMap(targetPosition.position, 2f, true);
				TutorialViewManager.TutorialMovePointer.StartPointTo(targetPosition, 2f, 0.4f);
				TutorialViewManager.TutorialMovePointer.FinishPoint += OnFinishMove;
			}
		}

		private void OnFinishMove()
		{
			// The handler removes itself, so the later removal in `OnFinishScenario` has nothing
			// left to remove.
			TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;
			// No callback is given here; `FinishScenario` runs directly on the next line.
			TutorialViewManager.HideItemPointerOnMap(null);
			FinishScenario();
		}
	}
}
