using NORLAVEX.Battle.Destroyable;
using UnityEngine;

namespace NORLAVEX.UI.Game
{
    /// <summary>
    /// A health bar made by the UI factory: it follows the health of the destroyable applied to it
    /// and is put on that destroyable's info view by its transform.
    /// </summary>
    public interface IHealthSlider
    {
        Transform Transform { get; }

        void ApplyDestroyable(IDestroyableController destroyableController, bool healthbarVisibile, bool parent = true);
    }
}
