using System.Collections.Generic;
using NORLAVEX.Battle.Accessories;
using NORLAVEX.Network.Domain;

namespace NORLAVEX.Battle.Unit.Attributes
{
    /// <summary>
    /// Inventory a created player starts with: ammo count by ammo design id, booster slots, kits
    /// and accessories.
    /// </summary>
    public interface IInventoryInfo
    {
        Dictionary<int, int> Ammo { get; }

        BoosterSlot[] BoosterSlots { get; }

        Kit[] MedicalKits { get; }

        Kit[] SteamKits { get; }

        IAccessory[] Accessories { get; }
    }
}
