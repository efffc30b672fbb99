namespace NORLAVEX.Battle.Minimap.Marker
{
    /// <summary>
    /// An icon placed on the minimap; Deactivate takes it off.
    /// </summary>
    public interface IMinimapMarker
    {
        void Deactivate();
    }
}
