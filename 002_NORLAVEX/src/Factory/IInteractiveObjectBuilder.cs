/*
 * Declares one call that places an interactive object from position, rotation, health and two ids.
 */
using UnityEngine;


namespace NORLAVEX.Factory
{
    public interface IInteractiveObjectBuilder
    {
        void CreateInteractiveObject(Vector3 position, Vector3 rotation, int currentHealth, int designId, int runtimeId);
    }
}
