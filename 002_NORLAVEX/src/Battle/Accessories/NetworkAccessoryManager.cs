/*
 * Each instance serves one remote unit but receives every subscribed message, so both handlers
 * first check that the message concerns their own unit. Subscriptions start in Initialize, which
 * the container runs during injection, and end in OnDispose.
 */
using NORLAVEX.Battle.Accessories.Behaviours;
using NORLAVEX.Battle.Accessories.Config;
using NORLAVEX.Battle.Accessories.Factories;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Unit;
using System.Linq;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.SceneObjects.Domain;
using Zenject;

namespace NORLAVEX.Battle.Accessories
{
	/// <summary>
	/// Replays throws by remote players from sync messages: the grenades a remote player picks up
	/// join its inventory, and a thrown one leaves it.
	/// </summary>
	public class NetworkAccessoryManager : AccessoryManager
	{
		[Inject]
		private IMessageSubscriber _messageSubscriber;
		[Inject]
		private UnitIdMapper _unitIdMapper;
		private IUnitController _unitController;

		public NetworkAccessoryManager(IUnitController unitController, IAccessoryFactory accessoryFactory)
			: base(accessoryFactory, unitController)
		{
			_unitController = unitController;
		}

		[Inject]
		public void Initialize()
		{
			_messageSubscriber.Subscribe<AccessoryUseEndSync>(OnAccessoryUseEndSync);
			_messageSubscriber.Subscribe<PickupItemSync>(OnPickupItemSync);
		}

		protected override void OnDispose()
		{
			_messageSubscriber.Unsubscribe<AccessoryUseEndSync>(OnAccessoryUseEndSync);
			_messageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItemSync);
		}

		/// <summary>
		/// The grenades the remote player picks up are the ones its throws name.
		/// </summary>
		private void OnPickupItemSync(PickupItemSync message)
		{
			if (_unitIdMapper.GetItem(message.PlayerId) == _unitController)
			{
				foreach (var accessory in message.PickupItems.OfType<AccessoryModel>())
				{
					// Each AccessoryModel in the pickup becomes a Grenade with the same design and
					// runtime ids, and OfType skips every other kind of pickup item.
					_unitController.Inventory.Accessories.Put(new Grenade(accessory.DesignId, accessory.RuntimeId));
				}
			}
		}

		private void OnAccessoryUseEndSync(AccessoryUseEndSync message)
		{
			if (_unitController == message.Shooter)
			{
				// The trajectory is recomputed here from the design and the synced end point,
				// starting at this unit's current left hand; the controller then launches the
				// flying grenade after its own animation wait.
				var useConfig = GetGrenadeConfig(message.Accessory.DesignId, message.EndPoint);
				useConfig.HandPoint = _unitController.View.LeftHandTransform.position;
				var behaviourConfig =  AccessoryControllersByType[AccessoryType.Grenade]
												 .UseAccessory(useConfig)
											as GrenadeBehaviourConfig;

				// A null result means the controller rejected the trajectory; then neither
				// animation nor damage ring is shown, but the item is still removed below.
				if (behaviourConfig != null)
				{
					_unitController.View.GrenadeThrow((message.EndPoint - _unitController.View.Transform.position)
														   .normalized);
					ShowDamageGrenadeCircle(useConfig.EndPoint, useConfig.Radius, behaviourConfig.EndTime);
				}

				_unitController.Inventory.Accessories.Remove(message.Accessory);
			}
		}
	}
}
