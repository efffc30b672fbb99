/*
 * Recalculates a unit's attributes and those of its active weapon. It then sends two sync
 * messages, player attributes first and weapon attributes second, each tagged with the given
 * player id.
 */
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Unit;
using Zenject;

using JetBrains.Annotations;

namespace NORLAVEX.Battle.Attributes {
	public class AttributesUpdater : IAttributesUpdater {
		[Inject]
		private IMessageSyncNotifier _messageSyncNotifier;

		public void RecalculateAttributes(IUnitController unitController, int playerId) {
			// The calculator is primed with this unit first, and both Get calls below read from
			// that state, so this call must stay ahead of them.
			Services.AttributesCalculator.UpdateUnit(unitController);
			var unitAttributes = Services.AttributesCalculator.GetUnitAttributes();
			var weaponAttributes = Services.AttributesCalculator.GetWeaponAttributes(unitController.GetActiveWeapon().WeaponModel.WeaponInfo);

			UpdatePlayerAttributes updatePlayerAttributes = _messageSyncNotifier.GetMessage<UpdatePlayerAttributes>();
			updatePlayerAttributes.Attributes = unitAttributes;
			updatePlayerAttributes.PlayerId = playerId;
			_messageSyncNotifier.Send(updatePlayerAttributes);

			UpdateWeaponAttributes updateWeaponAttributes = _messageSyncNotifier.GetMessage<UpdateWeaponAttributes>();
			updateWeaponAttributes.Attributes = weaponAttributes;
			updateWeaponAttributes.PlayerId = playerId;
			updateWeaponAttributes.RuntimeId = unitController.GetActiveWeapon().WeaponModel.RuntimeId;
			_messageSyncNotifier.Send(updateWeaponAttributes);
		}
	}
}
