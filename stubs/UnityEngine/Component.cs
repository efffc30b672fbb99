// Stand-in for UnityEngine (Unity engine): Component, Behaviour, MonoBehaviour (message state, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        private readonly GameObject _gameObject = GameObject.Constructing;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject?.transform;

        public override string name
        {
            get { return _gameObject != null ? _gameObject.name : base.name; }
            set
            {
                if (_gameObject != null)
                {
                    _gameObject.name = value;
                }
                base.name = value;
            }
        }

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => _gameObject.GetComponent(type);
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => _gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => _gameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => _gameObject.GetComponentsInChildren<T>(includeInactive);

        internal override void DestroyNow()
        {
            if (Destroyed || this is Transform)
            {
                return;
            }
            (this as MonoBehaviour)?.SendDestroy();
            Destroyed = true;
            _gameObject?.Components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    (this as MonoBehaviour)?.EnabledChanged();
                }
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy;

        internal void SetEnabledSilently(bool value) => _enabled = value;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;
        internal bool LiveEnabled;
        internal readonly List<Coroutine> Coroutines = new List<Coroutine>();

        // Brings the message state in line with `live` (in a scene and active in hierarchy) and `enabled`:
        // Awake once, then OnEnable / OnDisable on each change.
        internal void Refresh(bool live)
        {
            if (live && !Awoken)
            {
                Awoken = true;
                Player.Register(this);
                Player.Send(this, Message.Awake);
                live = !Destroyed && gameObject.IsLive;
            }
            if (live && enabled && !LiveEnabled)
            {
                LiveEnabled = true;
                Player.Send(this, Message.OnEnable);
            }
            else if (!(live && enabled) && LiveEnabled)
            {
                LiveEnabled = false;
                if (!live)
                {
                    Coroutines.Clear();
                }
                Player.Send(this, Message.OnDisable);
            }
        }

        internal void EnabledChanged()
        {
            if (Awoken && !Destroyed)
            {
                Refresh(gameObject.IsLive);
            }
        }

        internal void SendDestroy()
        {
            Coroutines.Clear();
            if (LiveEnabled)
            {
                LiveEnabled = false;
                Player.Send(this, Message.OnDisable);
            }
            if (Awoken && !Destroyed)
            {
                Awoken = false;
                Player.Send(this, Message.OnDestroy);
            }
        }

        /// <summary>
        /// Here a coroutine starts even when the object is inactive or not in a scene. Unity
        /// instead refuses to start a coroutine on an inactive GameObject and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(routine);
            Coroutines.Add(co);
            co.Step();
            return co;
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine co in Coroutines.ToArray())
            {
                // A disabled behaviour keeps its coroutines but does not step them, so they pause
                // until it is enabled again. In Unity, disabling a MonoBehaviour leaves its
                // coroutines running, and only deactivating the GameObject stops them.
                if (!co.Done && LiveEnabled)
                {
                    co.Step();
                }
            }
            Coroutines.RemoveAll(c => c.Done);
        }
    }

    // Runs an IEnumerator over frames: null and WaitForEndOfFrame wait one frame, WaitForSeconds waits scaled time,
    // a nested IEnumerator runs to its end first, a yielded Coroutine is waited for.
    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private float _resumeAt;
        private Coroutine _waitFor;
        internal bool Done;

        internal Coroutine(IEnumerator routine)
        {
            _stack.Push(routine);
        }

        internal void Step()
        {
            if (Time.time < _resumeAt || (_waitFor != null && !_waitFor.Done))
            {
                return;
            }
            _waitFor = null;
            while (_stack.Count > 0)
            {
                bool moved;
                try
                {
                    moved = _stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Done = true;
                    Player.ReportException(e);
                    return;
                }
                if (!moved)
                {
                    _stack.Pop();
                    continue;
                }
                object current = _stack.Peek().Current;
                if (current is IEnumerator)
                {
                    _stack.Push((IEnumerator)current);
                    continue;
                }
                _resumeAt = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).Seconds : 0f;
                _waitFor = current as Coroutine;
                return;
            }
            Done = true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
