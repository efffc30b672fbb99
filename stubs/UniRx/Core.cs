// Stand-in for UniRx (Reactive Extensions for Unity): Unit, delegate observers and disposables,
// CompositeDisposable, and the Subscribe / AddTo extensions the game code calls.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace UniRx
{
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    internal sealed class ActionObserver<T> : IObserver<T>
    {
        private readonly Action<T> _onNext;
        private readonly Action<Exception> _onError;
        private readonly Action _onCompleted;

        public ActionObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            _onNext = onNext;
            _onError = onError;
            _onCompleted = onCompleted;
        }

        /// <summary>
        /// OnNext still reaches the action after OnError or OnCompleted, whereas UniRx's subscribe
        /// observers ignore calls once stopped.
        /// </summary>
        public void OnNext(T value)
        {
            _onNext(value);
        }

        public void OnError(Exception error)
        {
            if (_onError == null)
                ExceptionDispatchInfo.Capture(error).Throw();
            _onError(error);
        }

        public void OnCompleted()
        {
            _onCompleted?.Invoke();
        }
    }

    internal sealed class AnonymousObservable<T> : IObservable<T>
    {
        private readonly Func<IObserver<T>, IDisposable> _subscribe;

        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
        {
            _subscribe = subscribe;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return _subscribe(observer);
        }
    }

    internal sealed class AnonymousDisposable : IDisposable
    {
        public static readonly IDisposable Empty = new AnonymousDisposable(null);

        private Action _dispose;

        public AnonymousDisposable(Action dispose)
        {
            _dispose = dispose;
        }

        public void Dispose()
        {
            var dispose = _dispose;
            _dispose = null;
            dispose?.Invoke();
        }
    }

    /// <summary>
    /// Holds disposables until Clear (dispose all, stay usable) or Dispose (dispose all, and
    /// dispose anything added later at once).
    /// </summary>
    public sealed class CompositeDisposable : IDisposable
    {
        private readonly List<IDisposable> _items = new List<IDisposable>();
        private bool _disposed;

        /// <summary>
        /// A null item is not rejected here, whereas UniRx throws ArgumentNullException for it.
        /// </summary>
        public void Add(IDisposable item)
        {
            if (_disposed)
                item.Dispose();
            else
                _items.Add(item);
        }

        public void Clear()
        {
            var items = _items.ToArray();
            _items.Clear();
            foreach (var item in items)
                item.Dispose();
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            Clear();
        }
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext, null, null));
        }
    }
}
