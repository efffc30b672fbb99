namespace NORLAVEX.Battle.Signals.Domain
{
    /// <summary>
    /// Where and as whom the client joins a battle: filled by the room status checker in the
    /// lobby, read by the battle scene.
    /// </summary>
    public interface IBattleInfo
    {
        string InstanceUrl { get; set; }

        int InstancePort { get; set; }

        string RoomId { get; set; }

        string CharacterId { get; set; }
    }
}
