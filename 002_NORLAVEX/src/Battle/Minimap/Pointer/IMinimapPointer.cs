using UnityEngine;

namespace NORLAVEX.Battle.Minimap.Pointer
{
    /// <summary>
    /// An arrow on the minimap edge, turned toward something off the map.
    /// </summary>
    public interface IMinimapPointer
    {
        void Show(Vector3 rotation);

        void Hide();
    }
}
