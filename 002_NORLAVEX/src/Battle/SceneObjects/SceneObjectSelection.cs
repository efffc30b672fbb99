using UnityEngine;

namespace NORLAVEX.Battle.SceneObjects
{
    /// <summary>
    /// Marker shown on the scene item the local unit has selected for pickup.
    /// </summary>
    public class SceneObjectSelection : MonoBehaviour
    {
        public void Show(SceneObjectContainer container)
        {
            transform.position = container.transform.position;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
