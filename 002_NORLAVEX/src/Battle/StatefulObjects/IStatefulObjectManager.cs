namespace NORLAVEX.Battle.StatefulObjects
{
    /// <summary>
    /// Keeps the stateful objects of the battle scene.
    /// </summary>
    public interface IStatefulObjectManager
    {
    }
}
