namespace NORLAVEX.Battle.StatefulObjects
{
    /// <summary>
    /// A scene object whose state is kept as a number under a unique id.
    /// </summary>
    public interface IStatefulObject
    {
        int UniqueID { get; set; }

        int SystemState { get; set; }
    }
}
