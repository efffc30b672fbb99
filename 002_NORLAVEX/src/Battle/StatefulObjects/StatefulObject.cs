/*
 * Base for scene objects that carry a serialized unique id and an integer system state. Every
 * state assignment calls the subclass hook, even when the value has not changed.
 */
using UnityEngine;

namespace NORLAVEX.Battle.StatefulObjects
{
    public abstract class StatefulObject : MonoBehaviour, IStatefulObject
    {
        [SerializeField]
        private int _uniqueID;
        public int UniqueID
        {
            get => _uniqueID;
            set => _uniqueID = value;
        }

        private int _systemState;
        public int SystemState
        {
            get => _systemState;
            set
            {
                _systemState = value;
                ForwardStateToEnum();
            }
        }

        /// <summary>
        /// Runs after the new value is stored, so it can read SystemState.
        /// </summary>
        protected abstract void ForwardStateToEnum();
    }
}
