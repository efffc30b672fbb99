using System.Linq;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;

namespace NORLAVEX.Lobby.Extensions
{
    /// <summary>
    /// Whether a battle could still bring the player anything: currencies into the wallet,
    /// materials into the inventory.
    /// </summary>
    public static class LobbyProfileExtensions
    {
        /// <summary>
        /// The design sets no cap on currencies, so the wallet is full only once soft currency can
        /// hold no more.
        /// </summary>
        public static bool IsWalletFull(this ILobbyProfileModel profile, IWalletModel wallet, IDesignSnapshot designSnapshot)
        {
            return wallet.Soft.Value == int.MaxValue;
        }

        /// <summary>
        /// Every material of the design is held up to its stack limit.
        /// </summary>
        public static bool IsInventoryFull(this ILobbyProfileModel profile, IDesignSnapshot designSnapshot)
        {
            var materials = designSnapshot.Materials;
            return materials != null && materials.Count > 0 && materials.All(design =>
                profile.Materials.Any(material => material.Id == design.Id && material.Amount >= design.StackLimit));
        }
    }
}
