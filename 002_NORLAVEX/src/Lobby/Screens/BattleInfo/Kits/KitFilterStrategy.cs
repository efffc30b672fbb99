using NORLAVEX.Core.List.ListFilter;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Kits
{
    /// <summary>
    /// Lets through the kits of one kind; KitType.All lets every kit through.
    /// </summary>
    public sealed class KitFilterStrategy : IListFilterStrategy<KitModel>
    {
        private readonly KitType _type;

        public KitFilterStrategy(KitType type)
        {
            _type = type;
        }

        public bool Available(KitModel value)
        {
            return _type == KitType.All || value.Type == _type;
        }
    }
}
