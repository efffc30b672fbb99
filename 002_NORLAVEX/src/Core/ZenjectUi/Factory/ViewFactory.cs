/*
 * Creates window and view presenters from prefabs. Each public method asks the injected
 * IViewsMapping for the resource path mapped to a presenter type, then has the Zenject DiContainer
 * instantiate that resource prefab and return its component of the requested type, so the new
 * object gets its injections. When that result is null, it logs an error with the type and path
 * and returns null.
 */
using System;
using NORLAVEX.Core.ZenjectUi.Data;
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Core.ZenjectUi.Factory
{
    public class ViewFactory
    {
        [Inject] private DiContainer _container;
        [Inject] private IViewsMapping _presenterMapping;

        public WindowPresenter CreateWindow(Type type)
        {
            var path = _presenterMapping.GetViewPrefabPath(type);
            return Create<WindowPresenter>(path);
        }

        /// <summary>
        /// Same lookup as the overload above, but the instance is created under the given parent
        /// transform.
        /// </summary>
        public WindowPresenter CreateWindow(Type type, Transform parent)
        {
            var path = _presenterMapping.GetViewPrefabPath(type);
            return Create<WindowPresenter>(path, parent);
        }

        public ViewPresenter CreateView(Type type)
        {
            var path = _presenterMapping.GetViewPrefabPath(type);
            return Create<ViewPresenter>(path);
        }

        /// <summary>
        /// typeof(T) serves both as the mapping key and as the component type fetched from the
        /// prefab.
        /// </summary>
        public T CreateView<T>() where T : ViewPresenter
        {
            var path = _presenterMapping.GetViewPrefabPath(typeof(T));
            return Create<T>(path);
        }

        private T Create<T>(string path) where T : class
        {
            var presenter = _container.InstantiatePrefabResourceForComponent<T>(path);

            if (presenter == null)
            {
                Debug.LogError($"Can't find presenter in {typeof(T)} path {path}");
                // T is constrained to a class, so default(T) is null and callers must check for
                // it.
                return default(T);
            }

            return presenter;
        }

        private T Create<T>(string path, Transform parent) where T : class
        {
            var presenter = _container.InstantiatePrefabResourceForComponent<T>(path, parent);

            if (presenter == null)
            {
                Debug.LogError($"Can't find presenter in {typeof(T)} path {path}");
                return default(T);
            }

            return presenter;
        }
    }
}
