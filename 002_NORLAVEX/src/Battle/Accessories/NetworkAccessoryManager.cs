using NORLAVEX.Battle.Accessories.Behaviours;
using NORLAVEX.Battle.Accessories.Config;
using NORLAVEX.Battle.Accessories.Factories;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Unit;
using Zenject;

namespace NORLAVEX.Battle.Accessories
{
	/// <summary>
	/// Replays throws by remote players from sync messages; the thrown grenade leaves the
	/// player's inventory.
	/// </summary>
	public class NetworkAccessoryManager : AccessoryManager
	{
		[Inject]
		private IMessageSubscriber _messageSubscriber;
		private IUnitController _unitController;

		public NetworkAccessoryManager(IUnitController unitController, IAccessoryFactory accessoryFactory)
			: base(accessoryFactory, unitController)
		{
			_unitController = unitController;
		}

		/// <summary>
		/// Runs after field injection, so _messageSubscriber is set before subscribing.
		/// </summary>
		[Inject]
		public void Initialize()
		{
			_messageSubscriber.Subscribe<AccessoryUseEndSync>(OnAccessoryUseEndSync);
		}

		protected override void OnDispose()
		{
			_messageSubscriber.Unsubscribe<AccessoryUseEndSync>(OnAccessoryUseEndSync);
		}

		private void OnAccessoryUseEndSync(AccessoryUseEndSync message)
		{
			// Every manager receives every sync message; only the owner of the throwing unit
			// handles it.
			if (_unitController == message.Shooter)
			{
				var useConfig = GetGrenadeConfig(message.Accessory.DesignId, message.EndPoint);
				// Uses the local view's hand position, so the replayed arc starts from where this
				// client draws the unit.
				useConfig.HandPoint = _unitController.View.LeftHandTransform.position;
				var behaviourConfig =  AccessoryControllersByType[AccessoryType.Grenade]
												 .UseAccessory(useConfig)
											as GrenadeBehaviourConfig;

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
