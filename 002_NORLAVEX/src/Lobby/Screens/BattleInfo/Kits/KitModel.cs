using Design.Model.Base;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Kits
{
    /// <summary>
    /// One kit of the battle info catalogue: its design entry (a medical or a steam kit) and its
    /// kind.
    /// </summary>
    public sealed class KitModel
    {
        public KitModel(LocalizedEntity kit, KitType type)
        {
            Kit = kit;
            Type = type;
        }

        public LocalizedEntity Kit { get; }

        public KitType Type { get; }
    }
}
