/*
 * Debug and diagnostics values: sync and playback timing, ping thresholds, and tolerances for
 * position updates and damage distance. It also has switches for the health bar, squad mode,
 * friendly fire and a performance block.
 */
namespace Design.Model.Entity.Settings
{
    public class DebugSettings : SettingObject
    {
        public float SyncTime { get; set; }
        public float PlaybackTime { get; set; }
        public float PlaybackStates { get; set; }
        public float AcceptablePing { get; set; }
        public float WarningPing { get; set; }
        public float PingMeasuredInterval { get; set; }
        public float UpdatePositionIntervalTolerance { get; set; }
        public float UpdatePositionDistanceTolerance { get; set; }
        public float DealDamageDistanceTolerance { get; set; }
        public bool EnableHealthBar { get; set; }
        public bool EnableSquadMode { get; set; }
        public bool EnableFriendlyFire { get; set; }
        public bool EnablePerformanceBlock { get; set; }
        /// <summary>
        /// Nothing in this type gives Reserved1 through Reserved5 a meaning. They are two bools,
        /// two floats and a string.
        /// </summary>
        public bool Reserved1 { get; set; }
        public bool Reserved2 { get; set; }
        public float Reserved3 { get; set; }
        public float Reserved4 { get; set; }
        public string Reserved5 { get; set; }
    }
}
