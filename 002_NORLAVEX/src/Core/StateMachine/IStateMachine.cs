/*
 * Generic state machine keyed by T. States are added or removed per key, Transition takes a key,
 * and Update, Terminate and Clear act on the machine as a whole.
 */
using UnityEngine;

namespace NORLAVEX.Core.StateMachine
{
    public interface IStateMachine<T>
    {
        GameObject GameObject { get; }

        T CurrentState { get; }

        void AddState(T command, IState<T> state);

        void Transition(T command);

        void RemoveState(T command);

        void Update();

        void Terminate();

        void Clear();
    }
}
