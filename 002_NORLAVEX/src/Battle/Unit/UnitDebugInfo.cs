namespace NORLAVEX.Battle.Unit
{
    /// <summary>
    /// Debug readouts of a unit: its current move speed and selected weapon slot, refreshed by the
    /// unit every frame.
    /// </summary>
    public class UnitDebugInfo
    {
        public float MoveSpeed { get; set; }

        public int ActiveWeaponSlot { get; set; }
    }
}
