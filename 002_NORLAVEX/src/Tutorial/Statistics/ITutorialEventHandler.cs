/*
 * Records completed tutorial step ids and exposes the last completed one. Zenject initializes and
 * disposes it.
 */
using System;
using Zenject;

namespace NORLAVEX.Tutorial.Statistics
{
    public interface ITutorialEventHandler : IInitializable, IDisposable
    {
        int LastCompletedStepId { get; }
        void CompleteStep(int stepId);
    }
}
