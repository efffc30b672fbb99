namespace NORLAVEX.Battle.Unit
{
    /// <summary>
    /// Marks a unit that fires weapons at targets.
    /// </summary>
    public interface IShooter
    {
    }
}
