// Stand-in for UnityEngine.Object (Unity engine): Unity's "fake null" for destroyed objects, Destroy,
// Instantiate (deep clone of a GameObject tree), DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private readonly int _instanceId = ++_nextId;
        private string _name = string.Empty;
        internal bool Destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object ? this == (Object)other : other == null && IsNull(this);
        public override int GetHashCode() => _instanceId;
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        // Deferred to the end of the frame (Player.Frame).
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                Player.QueueDestroy(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                obj.DestroyNow();
            }
        }

        // Sends OnDisable/OnDestroy and detaches; plain assets are only marked destroyed.
        internal virtual void DestroyNow()
        {
            Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go))
            {
                // A child object moves its whole root tree into the kept scene here, unlike Unity,
                // which only accepts root objects and logs a warning for others.
                go.transform.root.gameObject.SetScene(SceneManager.DontDestroyScene);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Player.FindLive(typeof(T)))
            {
                return (T)o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Player.FindLive(typeof(T)))
            {
                list.Add((T)o);
            }
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

        private static Object Clone(Object original, Transform parent)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                Cloner.CopySerialized(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject clone = Cloner.CloneTree(source, parent);
            return original is GameObject ? clone : (Object)clone.Components[source.Components.IndexOf((Component)original)];
        }
    }

    // Instantiate support: copies the fields Unity would serialize (public or [SerializeField], of serializable types),
    // remapping references to objects inside the cloned tree; other fields keep their constructor values.
    internal static class Cloner
    {
        public static GameObject CloneTree(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneObject(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopySerialized(pair.Key, pair.Value, map);
                }
            }
            root.Attach(parent);
            root.RefreshActive();
            return root;
        }

        private static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = GameObject.CreateDetached(source.name, source.transform is RectTransform);
            go.SetActiveSilently(source.activeSelf);
            go.layer = source.layer;
            go.transform.CopyFrom(source.transform);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.Components)
            {
                if (!(c is Transform))
                {
                    Component copy = go.AddComponentSilently(c.GetType());
                    if (c is Behaviour)
                    {
                        ((Behaviour)copy).SetEnabledSilently(((Behaviour)c).enabled);
                    }
                    map[c] = copy;
                }
            }
            foreach (Transform child in source.transform)
            {
                CloneObject(child.gameObject, map).transform.SetParentSilently(go.transform);
            }
            return go;
        }

        public static void CopySerialized(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(object) && !IsEngineCore(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value;
                    if (IsSerialized(f) && TryCopy(f.GetValue(source), map, out value))
                    {
                        f.SetValue(target, value);
                    }
                }
            }
        }

        private static bool IsEngineCore(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        internal static bool HasDefaultConstructor(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        private static bool TryCopy(object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            Object o = value as Object;
            Object mapped;
            if (o != null && map != null && map.TryGetValue(o, out mapped))
            {
                result = mapped;
                return true;
            }
            // A value is kept as it is, except a [Serializable] struct of the game's, whose references are remapped.
            Type type = value == null ? null : value.GetType();
            if (value == null || o != null || value is string || (type.IsValueType && !(type.IsDefined(typeof(SerializableAttribute), false)
                && !type.IsPrimitive && !type.IsEnum && type.Assembly != typeof(Object).Assembly)))
            {
                return true;
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                IList source = (IList)value;
                IList copy = type.IsArray ? Array.CreateInstance(type.GetElementType(), source.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < source.Count; i++)
                {
                    object item;
                    TryCopy(source[i], map, out item);
                    if (type.IsArray)
                    {
                        copy[i] = item;
                    }
                    else
                    {
                        copy.Add(item);
                    }
                }
                result = copy;
                return true;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false) || !(type.IsValueType || HasDefaultConstructor(type)))
            {
                return false;
            }
            result = Activator.CreateInstance(type, true);
            CopySerialized(value, result, map);
            return true;
        }
    }
}
