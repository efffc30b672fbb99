// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent with working
// AddListener / RemoveListener / RemoveAllListeners / Invoke (runtime listeners only, no persistent calls).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private readonly List<Delegate> _calls = new List<Delegate>();

        protected void AddCall(Delegate call)
        {
            if (call != null)
                _calls.Add(call);
        }

        // Removes every registration of the same target and method, as Unity does.
        protected void RemoveCall(Delegate call)
        {
            _calls.RemoveAll(c => c.Equals(call));
        }

        public void RemoveAllListeners()
        {
            _calls.Clear();
        }

        // A snapshot, so listeners may add or remove listeners while the event runs.
        protected Delegate[] Calls()
        {
            return _calls.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);

        public void RemoveListener(UnityAction call) => RemoveCall(call);

        public void Invoke()
        {
            foreach (var call in Calls())
                ((UnityAction)call)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);

        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in Calls())
                ((UnityAction<T0>)call)(arg0);
        }
    }
}
