using UnityEngine;

namespace NORLAVEX.UI.Game
{
    /// <summary>
    /// A world-space info view that follows a target container and holds extra elements.
    /// </summary>
    public interface IInfoView
    {
        Transform CanvasContainer { get; }

        void ApplyTargetContainer(Transform targetContainer);

        void AddElement(Transform element);
    }
}
