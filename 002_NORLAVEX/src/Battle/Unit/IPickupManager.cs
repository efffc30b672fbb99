/*
 * Pickup manager that Zenject initialises and disposes. It takes collections of scene objects and
 * swaps by a drop object's runtime id. It raises events when an item is selected or deselected and
 * when resource replacement is activated or deactivated.
 */
using System.Collections.ObjectModel;
using NORLAVEX.Battle.SceneObjects;
using Zenject;

namespace NORLAVEX.Battle.Unit
{
    public interface IPickupManager : IInitializable, System.IDisposable
    {
        void Pickup(Collection<ISceneObjectModel> sceneObject);

        event System.Action<ISceneObjectModel> ItemSelected;

        event System.Action ItemDeselected;

        event System.Action<ISceneObjectModel> ResourceReplacementActivated;

        event System.Action ResourceReplacementDeactivated;

        void Init(IUnitController unitController);

        void Swap(int dropObjectRuntimeId);

        void DeactivateResourceReplacement();

        ISceneObjectModel SelectedObject { get; }
    }
}
