namespace Torderia.Messaging.Protocol.Dto.Enums
{
    /// <summary>
    /// Medical is 0 and Steam is 1; the order sets the numbers.
    /// </summary>
    public enum KitType
    {
        Medical,
        Steam,
        MedicalKit = Medical,
        HealthKit = Medical,
        SteamHealth = Steam,
        // The lobby battle-info catalogue's filters: defence kits heal (medical), attack kits
        // boost (steam); All lets every kit through and is never sent.
        Defence = Medical,
        Attack = Steam,
        All = 2,
    }
}
