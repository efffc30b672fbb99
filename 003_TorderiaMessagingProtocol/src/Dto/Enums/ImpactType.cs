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
        InteractiveObject,
        // Older names the client uses for the same values.
        SelfDestroy = None,
        DestroyedByPlayer = Player,
        Unit = Player,
        Explosion = InteractiveObject,
        Safezone = DangerZone,
        // A kill by a bot: the kill feed treats it like a player's; no protocol value stands for it.
        Bot = 4
    }
}
