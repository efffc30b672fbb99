/*
 * A disposable tutorial step that runs with a bool finish callback, updates with elapsed time, and
 * closes either normally or forcibly.
 */
using System;

namespace NORLAVEX.Tutorial.Battle.Steps
{
    public interface IStep : IDisposable
    {
        void Run(Action<bool> onFinishAction);
        void Close();
        void ForceClose();
        void Update(float deltaTime);
    }
}
