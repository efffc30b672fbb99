using UnityEngine;

namespace NORLAVEX.Battle.SceneObjects
{
    /// <summary>
    /// The scene object of an item lying in the battle (or of a box): it carries the item's model
    /// and stands at the model's position.
    /// </summary>
    public class SceneObjectContainer : MonoBehaviour
    {
        public ISceneObjectModel Model { get; private set; }

        public void Init(ISceneObjectModel model)
        {
            Model = model;
            transform.position = model.Position;
        }
    }
}
