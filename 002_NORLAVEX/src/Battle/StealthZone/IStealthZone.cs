namespace NORLAVEX.Battle.StealthZone
{
    /// <summary>
    /// A scene area that hides units inside it; it reports to the manager it was given.
    /// </summary>
    public interface IStealthZone
    {
        void Init(IStealthZoneManager stealthZoneManager);
    }
}
