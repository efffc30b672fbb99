using System;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Loading.LoadingRules;
using UniRx;
using Zenject;

namespace NORLAVEX.Lobby.Loading
{
    /// <summary>
    /// Runs the transition scene's rule one frame after the scene starts, so the scene left behind is
    /// gone before the next one loads.
    /// </summary>
    public sealed class TransitionLoader : IInitializable, IDisposable
    {
        [Inject, UsedImplicitly] private readonly ILoadingRule _loadingRule;
        [Inject, UsedImplicitly] private readonly ZenjectSceneLoader _sceneLoader;

        private IDisposable _nextFrame;

        public void Initialize()
        {
            _nextFrame = Observable.NextFrame().Subscribe(f => _loadingRule.Load(_sceneLoader));
        }

        public void Dispose()
        {
            _nextFrame?.Dispose();
        }
    }
}
