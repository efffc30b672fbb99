/*
 * Sync message carrying the data for a created player: identity, transform, health, weapons,
 * outfits, upgrades, kits, inventory, backpack, resources and attributes, plus the spawn zone, bot
 * flag, skin and team. Clear sets strings to empty, vectors to zero, references to null, the ids
 * and health to -1 and the bot flag to false, so a cleared instance keeps nothing from its earlier
 * contents.
 */
using System.Collections.Generic;
using Torderia.Messaging;
using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Enums;
using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Battle.Synced;
using NORLAVEX.Battle.Unit.Attributes;
using NORLAVEX.Attributes;
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain.Sync.Prewarm
{
	public sealed class CreatePlayerSync : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage, ISyncId
	{
		public override void Clear()
		{
			base.Clear();
			
			// Each of the nineteen properties declared below has exactly one reset in this method.
			CharacterId = string.Empty;
			Name = string.Empty;
			Position = Vector3.zero;
			Rotation = Vector3.zero;
			CurrentHealth = -1;
			Weapon = null;
			Outfits = null;
			Upgrades = null;
			KitInfos = null;
			ActiveKit = null;
			Inventory = null;
			Backpack = null;
			Resources = null;
			UnitAttributes = null;
			SpawnZoneName = string.Empty;
			PlayerId = -1;
			IsBot = false;
			SkinId = -1;
			TeamId = -1;
		}
		
		public string CharacterId { get; set; }
		public string Name { get; set; }
		public Vector3 Position { get; set; }
		public Vector3 Rotation { get; set; }
		public int CurrentHealth { get; set; }
		public IWeaponInfo[] Weapon { get; set; }
		public IEnumerable<OutfitInfo> Outfits { get; set; }
		public IEnumerable<UpgradeInfo> Upgrades { get; set; }
		public IEnumerable<KitInfo> KitInfos { get; set; }
		public ActiveKit ActiveKit { get; set; }
		public IInventoryInfo Inventory { get; set; }
		public Backpack Backpack { get; set; }
		public NetCollection<Resource> Resources { get; set; }
		public UnitAttributes UnitAttributes { get; set; }
		public string SpawnZoneName { get; set; }
		public int PlayerId { get; set; }
		public bool IsBot { get; set; }
		public int SkinId { get; set; }
		public int TeamId { get; set; }
	}
}
