namespace NORLAVEX.Battle.Targeting
{
    /// <summary>
    /// Marks what a unit aims and fires at targets with; the weapon controllers carry it.
    /// </summary>
    public interface IWeapon
    {
    }
}
