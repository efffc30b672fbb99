/*
 * Owns the seven UI layers and carries out the view signals arriving through SignalBus, usually
 * fired by ViewFacade. Each layer has one current window plus a line of waiting views. Opening
 * creates a window through ViewFactory when the layer is empty, and otherwise queues or swaps;
 * closing asks the current window to Close. In this class a window leaves its layer only when a
 * CloseViewCompleteSignal for its type arrives, which promotes the next queued view or, if there
 * is none, reactivates the nearest lower layer. Initialize must run before any signal arrives.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Data;
using NORLAVEX.Core.ZenjectUi.Factory;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Core.ZenjectUi.Signals;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Core.ZenjectUi
{
    public class ViewManager : MonoBehaviour, IViewManager, IInitializable
    {
        [Inject] [UsedImplicitly] private SignalBus _signalBus;
        [Inject] [UsedImplicitly] private ViewFactory _viewFactory;

        [SerializeField] [UsedImplicitly] private UnityEngine.Camera  _guiCamera;
        [SerializeField] [UsedImplicitly] private Canvas _currentCanvas;

        [SerializeField] [UsedImplicitly] private ViewLayer _notificationLayer;
        [SerializeField] [UsedImplicitly] private ViewLayer _screenLayer;
        [SerializeField] [UsedImplicitly] private ViewLayer _popupLayer;
        [SerializeField] [UsedImplicitly] private ViewLayer _hudLayer;
        [SerializeField] [UsedImplicitly] private ViewLayer _topLayer;
        [SerializeField] [UsedImplicitly] private ViewLayer _debugLayer;
        [SerializeField] [UsedImplicitly] private ViewLayer _tutorialLayer;

        public UnityEngine.Camera GuiCamera => _guiCamera;
        public Canvas CurrentCanvas => _currentCanvas;

        /// <summary>
        /// Layers from bottom to top; GetTopView and GetLowerLayer depend on this order. Tutorial
        /// sits below debug here, so debug is topmost.
        /// </summary>
        private List<ViewLayer> _layers;
        private Dictionary<ViewLayers, ViewLayer> _uiLayersDict;

        public void Initialize()
        {
            _layers = new List<ViewLayer>()
            {
                _notificationLayer,
                _screenLayer,
                _popupLayer,
                _hudLayer,
                _topLayer,
                _tutorialLayer,
                _debugLayer
            };

            _uiLayersDict = new Dictionary<ViewLayers, ViewLayer>
            {
                { ViewLayers.NotificationLayer, _notificationLayer },
                { ViewLayers.ScreenLayer, _screenLayer },
                { ViewLayers.PopupLayer, _popupLayer },
                { ViewLayers.HudLayer, _hudLayer },
                { ViewLayers.TopLayer, _topLayer },
                { ViewLayers.TutorialLayer, _tutorialLayer},
                { ViewLayers.DebugLayer, _debugLayer},
            };

            // At start only the notification layer is marked in focus.
            _uiLayersDict[ViewLayers.NotificationLayer].InFocus = true;
            AddListeners();
        }
        
        public void DrawDefaultLayer(bool status)
        {
            if (status)
            {
                // Unity's built-in Default layer is index 0, so this ORs in bit 1 << 0 = 1. The
                // else branch clears the same bit with AND NOT and leaves the other bits alone.
                GuiCamera.cullingMask |=  1 << LayerMask.NameToLayer("Default");
            }
            else
            {
                GuiCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("Default"));
            }
        }

        public ViewLayer GetLayerById(ViewLayers layers)
        {
            // Only the seven layers mapped in Initialize are found; any other value throws, which
            // also fails OnOpenView and OnSetView.
            if (!_uiLayersDict.ContainsKey(layers))
            {
                throw new Exception("Can't find layer with such id " + layers);
            }

            return _uiLayersDict[layers];
        }

        public bool IsViewOpened(string viewId)
        {
            for (int i = 0; i < _layers.Count; i++)
            {
                // CreateWindow names windows with viewType.ToString(), the full type name
                // including namespace, so viewId must use that form.
                if (_layers[i].CurrentWindow != null && _layers[i].CurrentWindow.name.Equals(viewId))
                {
                    return true;
                }
            }

            return false;
        }

        public string GetCurrentViewId(ViewLayers viewLayers)
        {
            return GetLayerById(viewLayers).CurrentWindow?.name;
        }

        public WindowPresenter GetTopView()
        {
            // Scans from the top down, skipping layers whose IsGui is false.
            for (int i = _layers.Count - 1; i >= 0; i--)
            {
                if (_layers[i].CurrentWindow != null && _layers[i].IsGui)
                {
                    return _layers[i].CurrentWindow;
                }
            }

            return null;
        }

        private void RemoveWindow(WindowPresenter view)
        {
            ViewLayer layer = view.Layer;
            layer.RemoveCurrentView();
            ViewInfo nextView = layer.GetNextView();

            // If the line holds a view, it goes through AddView with force. If the line is empty,
            // the nearest lower GUI layer's window is activated again; for example, closing the
            // last popup brings back the current screen window.
            if (nextView != null)
            {
                AddView(nextView.ViewServiceType, layer, true, nextView.Options);
            }
            else
            {
                layer.OnAllViewRemoved();
                GetLowerLayer(layer)?.CurrentWindow.Activate();
            }
        }
        
        private void AddListeners()
        {
            _signalBus.Subscribe<OpenViewSignal>(OnOpenView);
            _signalBus.Subscribe<CloseViewSignal>(OnCloseView);
            _signalBus.Subscribe<SetViewSignal>(OnSetView);
            _signalBus.Subscribe<CloseAllViewsByLayerSignal>(OnCloseAllViewsByLayer);
            _signalBus.Subscribe<CloseViewByLayerSignal>(OnCloseView);
            _signalBus.Subscribe<CloseAllViewsSignal>(OnCloseAllViews);
            _signalBus.Subscribe<CloseViewCompleteSignal>(OnCloseViewComplete);
        }

        private void RemoveListeners()
        {
            _signalBus.TryUnsubscribe<OpenViewSignal>(OnOpenView);
            _signalBus.TryUnsubscribe<CloseViewSignal>(OnCloseView);
            _signalBus.TryUnsubscribe<SetViewSignal>(OnSetView);
            _signalBus.TryUnsubscribe<CloseAllViewsByLayerSignal>(OnCloseAllViewsByLayer);
            _signalBus.TryUnsubscribe<CloseViewByLayerSignal>(OnCloseView);
            _signalBus.TryUnsubscribe<CloseAllViewsSignal>(OnCloseAllViews);
            _signalBus.TryUnsubscribe<CloseViewCompleteSignal>(OnCloseViewComplete);
        }

        private void OnCloseAllViews()
        {
            foreach (ViewLayer viewLayer in _layers)
            {
                // Lines are not cleared here, unlike OnCloseAllViewsByLayer, so queued views can
                // still appear as each close completes.
                viewLayer.CurrentWindow?.Close();
            }
        }

        /// <summary>
        /// Empties the layer's queue first, so closing its current window leaves the layer empty.
        /// </summary>
        private void OnCloseAllViewsByLayer(CloseAllViewsByLayerSignal closeAllViewsByLayer)
        {
            var layer = _uiLayersDict[closeAllViewsByLayer.ViewLayers];
            layer.ClearLine();
            layer.CurrentWindow?.Close();
        }

        private void OnCloseView(CloseViewByLayerSignal closeViewByLayerSignal)
        {
            _uiLayersDict[closeViewByLayerSignal.ViewLayers].CurrentWindow?.Close();
        }

        private ViewLayer GetLowerLayer(ViewLayer layer)
        {
            // Lower means earlier in _layers, with a current window and IsGui set. The bottom
            // layer (index 0) and a layer missing from the list (IndexOf gives -1) both yield
            // null.
            int index = _layers.IndexOf(layer);
            if (index > 0)
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    if (_layers[i].CurrentWindow != null && _layers[i].IsGui)
                    {
                        return _layers[i];
                    }
                }
            }

            return null;
        }

        private void OnCloseViewComplete(CloseViewCompleteSignal closeViewCompleteSignal)
        {
            for (int i = 0; i < _layers.Count; i++)
            {
                // Matches the exact runtime type, not subclasses, and stops at the first match
                // from the bottom; OnCloseView below follows the same rule.
                if (_layers[i].CurrentWindow != null && _layers[i].CurrentWindow.GetType() == closeViewCompleteSignal.Type)
                {
                    RemoveWindow(_layers[i].CurrentWindow);
                    return;
                }
            }
        }

        private void OnCloseView(CloseViewSignal closeViewSignal)
        {
            for (int i = 0; i < _layers.Count; i++)
            {
                if (_layers[i].CurrentWindow != null && _layers[i].CurrentWindow.GetType() == closeViewSignal.Type)
                {
                    _layers[i].CurrentWindow.Close();
                    return;
                }
            }
        }

        private void OnOpenView(OpenViewSignal openViewSignal)
        {
            AddView(openViewSignal.Type, GetLayerById(openViewSignal.ViewLayer), openViewSignal.Force, openViewSignal.Model);
        }

        private void OnSetView(SetViewSignal setViewSignal)
        {
            SetView(setViewSignal.Type, GetLayerById(setViewSignal.ViewLayer), setViewSignal.Model);
        }

        private void SetView(Type type, ViewLayer layer, object options = null, bool isDebug = false)
        {
            if (layer.CurrentWindow == null)
            {
                CreateWindow(type, options, isDebug, layer);
                return;
            }

            // When the same type is already current, nothing happens and the new options are not
            // applied. Otherwise the whole line is dropped, the new view is queued and the current
            // one closed, so unlike a forced AddView the current view is not put back in line.
            if (layer.CurrentWindow.GetType() != type)
            {
                layer.ClearLine();
                layer.AddViewToLine(type, options, isDebug, 0);
                layer.CurrentWindow.Close();
            }
        }

        private void AddView(Type viewType, ViewLayer layer, bool forceAdd, object options = null, bool isDebug = false)
        {
            if (layer.CurrentWindow == null)
            {
                CreateWindow(viewType, options, isDebug, layer);
                return;
            }

            // Forced: the new view goes in at position 0 and the current window's type and options
            // at 1, then the current window closes. With A showing and B forced, A is requeued
            // with its options instead of lost. Not forced: the view is added at -1 with isDebug
            // false, and the current window stays.
            if (forceAdd)
            {
                layer.AddViewToLine(viewType, options, isDebug, 0);
                layer.AddViewToLine(layer.CurrentWindow.GetType(), layer.CurrentWindow.Options, isDebug, 1);
                layer.CurrentWindow.Close();
            }
            else
            {
                layer.AddViewToLine(viewType, options, false, -1);
            }
        }

        private void CreateWindow(Type viewType, object options, bool isDebug, ViewLayer layer)
        {
            WindowPresenter window = _viewFactory.CreateWindow(viewType, layer.transform);

            // A null from the factory ends the call silently and leaves the layer unchanged.
            if (window == null)
            {
                return;
            }
            
            // Name, options, debug flag and layer are set and the object is activated before Init,
            // so the window's initialisation can read them; the layer registers it only after
            // Init.
            window.name = viewType.ToString();
            window.Options = options;
            window.IsDebug = isDebug;
            window.Layer = layer;
            window.gameObject.SetActive(true);
            window.gameObject.name = viewType.ToString();
            window.Init();
            layer.AddView(window);
        }

        private void OnDestroy()
        {
            // TryUnsubscribe does not throw for handlers never subscribed, so this also works if
            // Initialize never ran.
            RemoveListeners();
        }
    }
}
