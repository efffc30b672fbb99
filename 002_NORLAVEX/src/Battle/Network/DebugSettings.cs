namespace NORLAVEX.Battle.Network
{
    /// <summary>
    /// The client's tuning values and feature switches: the design data's DebugSettings, set when the
    /// design model is ready (blank defaults until then), and whether emoji are shown in battle.
    /// </summary>
    public sealed class DebugSettings
    {
        public static DebugSettings Instance { get; } = new DebugSettings();

        public Design.Model.Entity.Settings.DebugSettings Settings { get; set; } =
            new Design.Model.Entity.Settings.DebugSettings();

        public bool EnableEmoji { get; set; } = true;
    }
}
