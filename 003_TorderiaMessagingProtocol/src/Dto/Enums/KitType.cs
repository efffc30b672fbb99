namespace Torderia.Messaging.Protocol.Dto.Enums
{
    /// <summary>
    /// Medical is 0 and Steam is 1; the order sets the numbers.
    /// </summary>
    public enum KitType
    {
        Medical,
        Steam,
    }
}
