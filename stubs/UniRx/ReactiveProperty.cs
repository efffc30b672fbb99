// Stand-in for UniRx (Reactive Extensions for Unity): ReactiveProperty<T> (emits the current value
// on subscribe, then every change) and ReactiveCollection<T> (an IList<T> that reports its count).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UniRx
{
    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
        T Value { get; }
    }

    public interface IReactiveProperty<T> : IReadOnlyReactiveProperty<T>
    {
        new T Value { get; set; }
    }

    public class ReactiveProperty<T> : IReactiveProperty<T>, IDisposable
    {
        private static readonly IEqualityComparer<T> Comparer = EqualityComparer<T>.Default;

        private readonly List<IObserver<T>> _observers = new List<IObserver<T>>();
        private T _value;
        private bool _disposed;

        public ReactiveProperty() : this(default(T))
        {
        }

        public ReactiveProperty(T initialValue)
        {
            _value = initialValue;
        }

        /// <summary>
        /// Every constructor sets a value (the default one sets default(T)), so a property always
        /// has one.
        /// </summary>
        public bool HasValue => true;

        public T Value
        {
            get { return _value; }
            set
            {
                if (!Comparer.Equals(_value, value))
                    SetValueAndForceNotify(value);
            }
        }

        public void SetValueAndForceNotify(T value)
        {
            _value = value;
            if (_disposed)
                return;
            foreach (var observer in _observers.ToArray())
                observer.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (_disposed)
            {
                observer.OnCompleted();
                return AnonymousDisposable.Empty;
            }

            _observers.Add(observer);
            observer.OnNext(_value);
            return new AnonymousDisposable(() => _observers.Remove(observer));
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            var observers = _observers.ToArray();
            _observers.Clear();
            foreach (var observer in observers)
                observer.OnCompleted();
        }
    }

    public interface IReactiveCollection<T> : IList<T>
    {
        IObservable<int> ObserveCountChanged(bool notifyCurrentCount = false);
    }

    public class ReactiveCollection<T> : Collection<T>, IReactiveCollection<T>
    {
        private readonly List<IObserver<int>> _countObservers = new List<IObserver<int>>();

        /// <summary>
        /// Reports each later count change; with notifyCurrentCount the current count comes first.
        /// </summary>
        public IObservable<int> ObserveCountChanged(bool notifyCurrentCount = false)
        {
            return new AnonymousObservable<int>(observer =>
            {
                _countObservers.Add(observer);
                if (notifyCurrentCount)
                    observer.OnNext(Count);
                return new AnonymousDisposable(() => _countObservers.Remove(observer));
            });
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            NotifyCount();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            NotifyCount();
        }

        protected override void ClearItems()
        {
            var before = Count;
            base.ClearItems();
            if (before > 0)
                NotifyCount();
        }

        private void NotifyCount()
        {
            var count = Count;
            foreach (var observer in _countObservers.ToArray())
                observer.OnNext(count);
        }
    }
}
