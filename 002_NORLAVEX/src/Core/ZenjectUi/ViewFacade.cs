/*
 * Gives game code typed calls for opening, replacing and closing views. Each call only builds a
 * signal and fires it on the injected SignalBus, and ViewManager acts on it. The layer-specific
 * helpers choose the notification, screen or popup layer. PopupsQueue holds popups waiting to
 * open, keyed by view type, until CheckPopupsInQueue sends them.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Layers;
using Zenject;

namespace NORLAVEX.Core.ZenjectUi.Signals
{
    public class ViewFacade
    {
        [Inject] [UsedImplicitly] private readonly SignalBus _signalBus;

        public Dictionary<Type, object> PopupsQueue { get; } = new Dictionary<Type, object>();

        /// <summary>
        /// With the default force of true, an occupied layer closes its current view to show this
        /// one; false leaves the current view in place and queues this one.
        /// </summary>
        public void OpenView<T>(ViewLayers layer, object model = null, bool force = true)
        {
            OpenView(typeof(T), layer, model, force);
        }

        public void OpenView(Type type, ViewLayers layer, object model = null, bool force = true)
        {
            _signalBus.Fire(new OpenViewSignal{Force = force, Model = model, Type = type, ViewLayer = layer});
        }

        public void OpenNotification<T>(object model = null, bool force = true)
        {
            OpenView(typeof(T), ViewLayers.NotificationLayer, model, force);
        }

        public void OpenScreen<T>(object model = null, bool force = true)
        {
            OpenView(typeof(T), ViewLayers.ScreenLayer, model, force);
        }

        public void OpenPopup<T>(object model = null, bool force = true)
        {
            OpenView(typeof(T), ViewLayers.PopupLayer, model, force);
        }

        public void SetView<T>(ViewLayers layer, object model = null)
        {
            _signalBus.Fire(new SetViewSignal {Model = model, Type = typeof(T), ViewLayer = layer});
        }

        public void CloseView(Type type)
        {
            _signalBus.Fire(new CloseViewSignal {Type = type});
        }
        
        public void CloseView(ViewLayers layer)
        {
            _signalBus.Fire(new CloseViewByLayerSignal {ViewLayers = layer});
        }
        
        /// <summary>
        /// Sent once a view of this type has finished closing; ViewManager then takes it off its
        /// layer and shows whatever comes next.
        /// </summary>
        public void CloseViewComplete(Type type)
        {
            _signalBus.Fire(new CloseViewCompleteSignal {Type = type});
        }

        public void CloseAllViews()
        {
            _signalBus.Fire(new CloseAllViewsSignal());
        }

        public void CloseAllViews(ViewLayers layer)
        {
            _signalBus.Fire(new CloseAllViewsByLayerSignal {ViewLayers = layer});
        }

        /// <summary>
        /// Each pending popup opens without force, so on a busy popup layer it joins the line
        /// instead of interrupting. Because the keys are types, only one model per view type can be
        /// pending.
        /// </summary>
        public void CheckPopupsInQueue()
        {
            foreach (var pair in PopupsQueue)
            {
                OpenView(pair.Key, ViewLayers.PopupLayer, pair.Value, false);
            }
            // Emptied after the loop, since a Dictionary cannot be changed while it is being
            // enumerated.
            PopupsQueue.Clear();
        }
    }
}
