namespace Torderia.Messaging.Protocol.Dto.Enums
{
    /// <summary>
    /// None is 0, so an unset ImpactType means no impact.
    /// </summary>
    public enum ImpactType
    {
        None,
        Player,
        DangerZone,
        InteractiveObject
    }
}
