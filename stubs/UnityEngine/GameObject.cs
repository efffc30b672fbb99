// Stand-in for UnityEngine.GameObject (Unity engine): components, active state, scene membership, Find.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // The GameObject whose component is being constructed (Component's constructor reads it).
        [ThreadStatic]
        internal static GameObject Constructing;

        internal readonly List<Component> Components = new List<Component>();
        internal SceneData Scene;
        internal bool IsPrefabAsset;
        private bool _activeSelf = true;

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            Attach(null);
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        private GameObject(string name, bool rect)
        {
            this.name = name;
            Constructing = this;
            Components.Add(rect ? new RectTransform() : new Transform());
            Constructing = null;
        }

        // A GameObject outside every scene: it runs no messages until Attach (clones, prefab assets).
        internal static GameObject CreateDetached(string name, bool rect) => new GameObject(name, rect);

        public Transform transform => (Transform)Components[0];
        public GameObject gameObject => this;
        public Scene scene => new Scene(Scene);
        /// <summary>
        /// Any int is accepted here. Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // Messages may run: in a loaded scene and active in hierarchy.
        internal bool IsLive => Scene != null && !Destroyed && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (_activeSelf != value)
            {
                _activeSelf = value;
                RefreshActive();
            }
        }

        internal void SetActiveSilently(bool value) => _activeSelf = value;

        // Puts a detached object under a parent (or at the root of the active scene).
        internal void Attach(Transform parent)
        {
            if (parent != null)
            {
                transform.SetParentSilently(parent);
            }
            SetScene(parent != null ? parent.gameObject.Scene : SceneManager.ActiveScene);
        }

        internal void SetScene(SceneData scene)
        {
            if (Scene == scene || IsPrefabAsset)
            {
                return;
            }
            if (Scene == null)
            {
                Player.Register(this);
            }
            Scene = scene;
            foreach (Transform child in transform.Children)
            {
                child.gameObject.SetScene(scene);
            }
        }

        // Sends Awake/OnEnable or OnDisable down the subtree after its active-in-hierarchy state may have changed.
        internal void RefreshActive()
        {
            if (Destroyed)
            {
                return;
            }
            foreach (Component c in Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.Destroyed)
                {
                    mb.Refresh(IsLive);
                }
            }
            foreach (Transform child in transform.Children.ToArray())
            {
                child.gameObject.RefreshActive();
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in Components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type) => Components.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>() => Collect<T>(false, true);
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] found = Collect<T>(true, includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() => Collect<T>(true, false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(true, includeInactive);

        private T[] Collect<T>(bool recurse, bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, recurse, includeInactive);
            return list.ToArray();
        }

        private void Collect<T>(List<T> list, bool recurse, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in Components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            if (recurse)
            {
                foreach (Transform child in transform.Children)
                {
                    child.gameObject.Collect(list, true, includeInactive);
                }
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = AddComponentSilently(type);
            if (c is MonoBehaviour && IsLive)
            {
                ((MonoBehaviour)c).Refresh(true);
            }
            return c;
        }

        // Adds the component (and its [RequireComponent] types) without sending messages. UI components and
        // RectTransform turn the Transform into a RectTransform.
        internal Component AddComponentSilently(Type type)
        {
            string ns = type.Namespace ?? string.Empty;
            if (!(transform is RectTransform) && (type == typeof(RectTransform) || ns == "UnityEngine.UI" || ns == "TMPro" || type == typeof(Canvas)))
            {
                Constructing = this;
                RectTransform rect = new RectTransform();
                Constructing = null;
                rect.TakeOver(transform);
                Components[0].Destroyed = true;
                Components[0] = rect;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { req.m_Type0, req.m_Type1 })
                {
                    if (required != null && !required.IsAbstract && GetComponent(required) == null)
                    {
                        AddComponentSilently(required);
                    }
                }
            }
            // [DisallowMultipleComponent] is not checked, so a second copy of such a type is
            // added. Unity refuses the second copy and logs an error.
            Constructing = this;
            try
            {
                Components.Add((Component)Activator.CreateInstance(type, true));
            }
            finally
            {
                Constructing = null;
            }
            return Components[Components.Count - 1];
        }

        internal override void DestroyNow()
        {
            if (!Destroyed)
            {
                SendDestroy();
                transform.SetParentSilently(null);
                MarkDestroyed();
            }
        }

        private void SendDestroy()
        {
            foreach (Component c in Components.ToArray())
            {
                (c as MonoBehaviour)?.SendDestroy();
            }
            foreach (Transform child in transform.Children.ToArray())
            {
                child.gameObject.SendDestroy();
            }
        }

        private void MarkDestroyed()
        {
            Destroyed = true;
            Player.Unregister(this);
            foreach (Component c in Components)
            {
                c.Destroyed = true;
            }
            foreach (Transform child in transform.Children)
            {
                child.gameObject.MarkDestroyed();
            }
        }

        // Active scene object by name, or by path: "a/b/c" matches the end of a hierarchy path, "/a/b" starts at a root.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Player.LiveGameObjects())
            {
                if (go.activeInHierarchy && go.MatchesPath(parts, name.StartsWith("/")))
                {
                    return go;
                }
            }
            return null;
        }

        internal bool MatchesPath(string[] parts, bool rooted)
        {
            Transform t = transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || t.gameObject.name != parts[i])
                {
                    return false;
                }
            }
            return !rooted || t == null;
        }
    }
}
