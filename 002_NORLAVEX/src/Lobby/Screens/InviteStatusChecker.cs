/*
 * Polls the friend service for invites every seven seconds from Initialize until Dispose. Repeat
 * resubscribes to a one-shot seven-second timer each time it completes. That gives an endless poll
 * whose subscription lives in the composite that Dispose disposes.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Services;
using Zenject;
using UniRx;

namespace NORLAVEX.Lobby.Screens
{
    public sealed class InviteStatusChecker : IInviteStatusChecker, IInitializable, IDisposable
    {
        private const int UpdateTime = 7;

        [Inject]
        [UsedImplicitly]
        private IFriendService _friendService;
        
        private CompositeDisposable _disposables;

        public void Initialize()
        {
            _disposables = new CompositeDisposable();

            Observable.Repeat(Observable.Timer(TimeSpan.FromSeconds(UpdateTime)))
                      .Subscribe((t) =>
                       {
                           GetStatus();
                       })
                      .AddTo(_disposables);
        }

        public void Dispose()
        {
            Clear();
        }

        private void GetStatus()
        {
            _friendService.GetInvites();
        }
        private void Clear()
        {
            _disposables.Dispose();
        }
    }
}
