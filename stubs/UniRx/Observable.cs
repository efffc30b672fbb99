// Stand-in for UniRx (Reactive Extensions for Unity): Observable.Timer / NextFrame / Repeat and the
// Where / AsObservable operators, run on the game's frame loop, plus Button.OnClickAsObservable.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
    public static class Observable
    {
        /// <summary>
        /// Emits 0 once dueTime of scaled game time has passed (at the earliest on the next frame),
        /// then completes.
        /// </summary>
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return new AnonymousObservable<long>(observer => FrameScheduler.Schedule((float)dueTime.TotalSeconds, () =>
            {
                observer.OnNext(0L);
                observer.OnCompleted();
            }));
        }

        public static IObservable<Unit> NextFrame()
        {
            return new AnonymousObservable<Unit>(observer => FrameScheduler.Schedule(0f, () =>
            {
                observer.OnNext(Unit.Default);
                observer.OnCompleted();
            }));
        }

        /// <summary>
        /// Subscribes to the source again each time it completes, until disposed.
        /// </summary>
        public static IObservable<T> Repeat<T>(this IObservable<T> source)
        {
            return new AnonymousObservable<T>(observer =>
            {
                var stopped = false;
                IDisposable current = null;
                Action subscribe = null;
                subscribe = () => current = source.Subscribe(new ActionObserver<T>(observer.OnNext, observer.OnError, () =>
                {
                    if (!stopped)
                        subscribe();
                }));
                subscribe();
                return new AnonymousDisposable(() =>
                {
                    stopped = true;
                    current.Dispose();
                });
            });
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return new AnonymousObservable<T>(observer => source.Subscribe(new ActionObserver<T>(value =>
            {
                // A predicate that throws sends its exception back up through the source's OnNext
                // in this stub, unlike UniRx, whose Where passes it to the observer's OnError.
                if (predicate(value))
                    observer.OnNext(value);
            }, observer.OnError, observer.OnCompleted)));
        }

        public static IObservable<T> AsObservable<T>(this IObservable<T> source)
        {
            return new AnonymousObservable<T>(source.Subscribe);
        }
    }

    public static class UnityUIComponentExtensions
    {
        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return new AnonymousObservable<Unit>(observer =>
            {
                UnityAction handler = () => observer.OnNext(Unit.Default);
                button.onClick.AddListener(handler);
                return new AnonymousDisposable(() => button.onClick.RemoveListener(handler));
            });
        }
    }

    /// <summary>
    /// Runs delayed actions from the Update of a hidden DontDestroyOnLoad object. An action
    /// scheduled during a frame is first counted down on the next frame.
    /// </summary>
    internal sealed class FrameScheduler : MonoBehaviour
    {
        private sealed class Item
        {
            public float Remaining;
            public int Frame;
            public Action Action;
            public bool Cancelled;
        }

        private static readonly List<Item> Items = new List<Item>();
        private static FrameScheduler _runner;

        public static IDisposable Schedule(float seconds, Action action)
        {
            if (_runner == null)
            {
                var go = new GameObject("MainThreadDispatcher");
                DontDestroyOnLoad(go);
                _runner = go.AddComponent<FrameScheduler>();
            }

            var item = new Item { Remaining = seconds, Frame = Time.frameCount, Action = action };
            Items.Add(item);
            return new AnonymousDisposable(() =>
            {
                item.Cancelled = true;
                Items.Remove(item);
            });
        }

        private void Update()
        {
            foreach (var item in Items.ToArray())
            {
                if (item.Cancelled || item.Frame == Time.frameCount)
                    continue;
                item.Remaining -= Time.deltaTime;
                if (item.Remaining > 0f)
                    continue;
                Items.Remove(item);
                item.Action();
            }
        }
    }
}
