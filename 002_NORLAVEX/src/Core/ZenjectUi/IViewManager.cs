/*
 * UI manager that Zenject initialises. It exposes the GUI camera and current canvas, toggles the
 * default layer and resolves layers by ViewLayers id. It also reports the current view per layer,
 * the top window and whether a view is open.
 */
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Core.ZenjectUi
{
    public interface IViewManager : IInitializable
    {
        UnityEngine.Camera GuiCamera { get; }

        Canvas CurrentCanvas { get; }

        void DrawDefaultLayer(bool status);

        ViewLayer GetLayerById(ViewLayers viewLayer);

        string GetCurrentViewId(ViewLayers viewLayer);

        WindowPresenter GetTopView();

        bool IsViewOpened(string viewId);
    }
}
