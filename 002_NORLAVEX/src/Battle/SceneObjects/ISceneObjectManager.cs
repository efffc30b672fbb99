namespace NORLAVEX.Battle.SceneObjects
{
    /// <summary>
    /// Keeps the items lying in the battle scene; items lying directly on the ground have the
    /// scene's container id.
    /// </summary>
    public interface ISceneObjectManager
    {
        int SceneContainerId { get; }

        /// <summary>
        /// The item's name as the player reads it.
        /// </summary>
        string GetName(ISceneObjectModel model);
    }
}
