/*
 * Drives grenade throws for the local player from control-strategy events. Activating manual aim
 * shows a ground circle that OnFixedUpdate moves with the weapon control input, and cancelling
 * hides it again. Using the accessory throws at that circle, or does a quick throw when aim was
 * not active. A successful throw gets its trajectory from the grenade controller, sends an
 * AccessoryUseEndNotify, removes the item from the inventory, shows the damage ring and plays the
 * throw animation.
 */
using System;
using NORLAVEX.Aim;
using NORLAVEX.Battle.Accessories.Config;
using NORLAVEX.Battle.Accessories.Factories;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Controls;
using NORLAVEX.Targets;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Accessories
{
	public class LocalAccessoryManager : AccessoryManager
	{
		private const float ThrowForwardDistanceKoef = 0.7f;
		[Inject]
		private IMessageNotifier _messageNotifier;
		private bool _activeAccessory;
		private AccessoryPointer _pointer = new AccessoryPointer();
		private float _throwDistance;
		private IControlStrategy _controlStrategy;
		private IUnitController _unitController;
		private GrenadeCircle _circle;

		public LocalAccessoryManager(IUnitController localUnitController, IAccessoryFactory accessoryFactory)
			: base(accessoryFactory, localUnitController)
		{
			_controlStrategy = localUnitController.ControlStrategy;
			_unitController = localUnitController;
			_controlStrategy.ActivateAccessoryManualAimEvent += OnActiveAccessory;
			_controlStrategy.UseAccessoryEvent += OnUseAccessory;
			_controlStrategy.CancelAccessoryEvent += OnCancelAccessory;
			// One circle is taken from the pool for the manager's whole life and reused as the aim
			// marker; the damage rings shown after a throw are separate pooled circles.
			_circle = AccessoryFactory.GetGrenadeCircle();
			_pointer.Circle = _circle;
		}

		protected override void OnDispose()
		{
			_controlStrategy.ActivateAccessoryManualAimEvent -= OnActiveAccessory;
			_controlStrategy.UseAccessoryEvent -= OnUseAccessory;
			_controlStrategy.CancelAccessoryEvent -= OnCancelAccessory;
		}

		protected override void OnFixedUpdate(float deltaTime)
		{
			if (_activeAccessory)
			{
				var controlPosition = _controlStrategy.View.WeaponControlPosition.Value;
				var unitPosition = _unitController.View.Transform.position;
				// The control vector scales the design throw distance on the ground plane: input
				// (0.5, 0) with ThrowDistance 10 puts the circle 5 units along x from the unit and
				// 0.2 above its height.
				var xPosition = unitPosition.x + controlPosition.x * _throwDistance;
				var zPosition = unitPosition.z + controlPosition.y * _throwDistance;
				var circlePosition = new Vector3(xPosition, unitPosition.y + 0.2f, zPosition);
				_circle.transform.position = circlePosition;
				_pointer.Direction = new Vector3(controlPosition.x, 0, controlPosition.y);
				_circle.UpdateDots(_pointer.Direction, Vector3.Distance(unitPosition, circlePosition));
			}
		}

		private void OnUseAccessory()
		{
			// Under manual aim the circle's position is the target; otherwise the quick-throw
			// branch replaces it.
			var endPoint = _circle.transform.position;

			// Quick throw: aims ahead, or at the active target if it is within range (distances
			// compared squared, in 2D). Without a grenade CouldUse below cancels the throw.
			if (!_activeAccessory && _unitController.Inventory.Accessories.Count > 0)
			{
				var designInfo = GetGrenadeDesign(_unitController.Inventory.Accessories.Peek().DesignId);
				_throwDistance = designInfo.ThrowDistance;

				// The default quick-throw target lies 0.7 of the design range straight ahead, for
				// example 7 units for a ThrowDistance of 10.
				endPoint = _unitController.View.Transform.position + _unitController.View.BodyTransform.forward * _throwDistance * ThrowForwardDistanceKoef;
				if (_unitController.TargetManager.ActiveTarget != null && Vector2.SqrMagnitude(_unitController.TargetManager.ActiveTarget.Target.Position - _unitController.Target.Position) <= _throwDistance * _throwDistance)
				{
					endPoint = _unitController.TargetManager.ActiveTarget.Target.TargetTransform.position;
				}
			}

			if (!CouldUse(endPoint))
			{
				OnCancelAccessory();
				return;
			}

			var currentAccessory = _unitController.Inventory.Accessories.Peek();

			IAccessoryUseConfig accessoryConfig = null;
			var radius = 0f;
			switch (currentAccessory.Type)
			{
				case AccessoryType.None:
					break;
				case AccessoryType.Grenade:
					{
						accessoryConfig = GetGrenadeConfig(currentAccessory.DesignId, endPoint);
						radius = ((GrenadeUseConfig)accessoryConfig).Radius;
						break;
					}
				default:
					throw new ArgumentOutOfRangeException();
			}

			// The controller stores this trajectory and launches the flying grenade itself after
			// its animation wait; this method only handles aim, messaging, inventory and visuals.
			var config = (GrenadeBehaviourConfig)AccessoryControllersByType[AccessoryType.Grenade]
													  .UseAccessory(accessoryConfig);
			OnCancelAccessory();
			NotifyAccessoryUseEnd(currentAccessory.RuntimeId, config.EndPoint, config.EndTime);
			_unitController.Inventory.Accessories.Remove(currentAccessory);
			ShowDamageGrenadeCircle(config.EndPoint, radius, config.EndTime);
			// The animation direction runs from the unit's position to the target, not from the
			// hand point where the trajectory starts.
			_unitController.View.GrenadeThrow((endPoint - _unitController.View.Transform.position).normalized);
		}

		private void OnCancelAccessory()
		{
			DeactivateAccessory();
		}

		private void OnActiveAccessory()
		{
			// Manual aim starts only when the accessory Peek returns is a grenade; otherwise the
			// event is ignored.
			if (_unitController.Inventory.Accessories.Count > 0 &&
				_unitController.Inventory.Accessories.Peek().Type == AccessoryType.Grenade)
			{
				_pointer.IsDirectionShoot = true;
				_unitController.View.StartAim(_pointer);
				_activeAccessory = true;

				_circle.gameObject.SetActive(true);
				// The aim circle fades out after 0.01 s, while the damage rings use 1 s.
				_circle.fadeOutTime = 0.01f;
				_circle.ShowCircle(true);
				var designInfo = GetGrenadeDesign(_unitController.Inventory.Accessories.Peek().DesignId);
				_throwDistance = designInfo.ThrowDistance;
				_circle.Radius = designInfo.Radius;
			}
		}

		private void NotifyAccessoryUseEnd(int runtimeId, Vector3 endPoint, float time)
		{
			var notifyMessage = _messageNotifier.GetMessage<AccessoryUseEndNotify>();
			notifyMessage.RuntimeId = runtimeId;
			notifyMessage.EndPoint = endPoint;
			notifyMessage.EndTime = time;
			_messageNotifier.Send(notifyMessage);
		}

		private void DeactivateAccessory()
		{
			_activeAccessory = false;
			_pointer.IsDirectionShoot = false;
			// Passing null to StartAim ends the aiming display started in OnActiveAccessory.
			_unitController.View.StartAim(null);
			_circle.gameObject.SetActive(false);
		}

		/// <summary>
		/// Refuses when the inventory is empty, when the target lies within 1 unit of the unit in
		/// 3D distance, or while the controller for the top item is still waiting out its throw
		/// animation.
		/// </summary>
		private bool CouldUse(Vector3 endPoint)
		{
			if (_unitController.Inventory.Accessories.Count <= 0)
			{
				return false;
			}
			if (Vector3.Distance(_unitController.View.Transform.position, endPoint) <= 1)
			{
				return false;
			}

			var accessory = _unitController.Inventory.Accessories.Peek();
			return AccessoryControllersByType[accessory.Type].CouldUse;
		}
	}
}
