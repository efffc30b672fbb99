/*
 * Base for inventory accessories: DesignId selects the design entry, RuntimeId identifies the item
 * in throw messages, and subclasses supply Type.
 */
using System;
using NORLAVEX.Battle.Accessories.Config;

namespace NORLAVEX.Battle.Accessories
{
	public abstract class Accessory : IAccessory
	{
		public abstract AccessoryType Type { get; }
		public int RuntimeId { get; set; }
		public int DesignId { get; set; }

		public Accessory(int designId, int runtimeId)
		{
			RuntimeId = runtimeId;
			DesignId = designId;
		}
	}
}
