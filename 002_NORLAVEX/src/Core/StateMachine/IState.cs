/*
 * State with initialise, per-step execute and terminate calls, plus a link back to its state
 * machine.
 */
namespace NORLAVEX.Core.StateMachine
{
    public interface IState<T>
    {
        void Initialize();

        void Execute(float deltaTime);

        void Terminate();

        void SetStateMachine(IStateMachine<T> stateMachine);
    }
}
