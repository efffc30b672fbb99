/*
 * Mutable implementation of IBattleInfo; each field is a plain auto-property with no checks.
 */
namespace NORLAVEX.Battle.Signals.Domain
{
    public sealed class BattleInfo : IBattleInfo
    {
        public string InstanceUrl { get; set; }

        public int InstancePort { get; set; }

        public string RoomId { get; set; }

        public string CharacterId { get; set; }
    }
}
