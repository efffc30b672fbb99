// Stand-in for Zenject (Extenject DI framework) signals: SignalBus, DeclareSignal and SignalBusInstaller.
// A signal declared in a container is visible from its child containers; each container's bus keeps track
// of the subscriptions made through it, so a scene bus can drop them all when its scene goes away.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenject
{
    internal class SignalSubscription
    {
        public Action<object> Handler;
        public bool Active = true;
    }

    internal class SignalDeclaration
    {
        public readonly Type SignalType;
        public readonly List<SignalSubscription> Subscriptions = new List<SignalSubscription>();

        public SignalDeclaration(Type signalType)
        {
            SignalType = signalType;
        }

        public void Fire(object signal)
        {
            // A copy, so handlers may subscribe or unsubscribe while the signal runs.
            foreach (var subscription in Subscriptions.ToList())
            {
                if (subscription.Active)
                {
                    subscription.Handler(signal);
                }
            }
        }
    }

    public static class SignalExtensions
    {
        /// <summary>
        /// In this stub DeclareSignal returns nothing and fires every handler at once. Zenject's
        /// DeclareSignal returns a binder with further options, such as running the signal
        /// asynchronously, and this stub has none of them.
        /// </summary>
        public static void DeclareSignal<TSignal>(this DiContainer container)
        {
            if (container.Signals.ContainsKey(typeof(TSignal)))
            {
                throw new ZenjectException("Signal '" + typeof(TSignal) + "' is declared twice in the same container.");
            }
            container.Signals[typeof(TSignal)] = new SignalDeclaration(typeof(TSignal));
        }
    }

    public static class SignalBusInstaller
    {
        public static void Install(DiContainer container)
        {
            if (!container.HasLocalBinding(typeof(SignalBus)))
            {
                container.Bind<SignalBus>().FromInstance(new SignalBus(container));
            }
        }
    }

    public class SignalBus
    {
        private readonly DiContainer _container;
        private readonly Dictionary<Tuple<Type, Delegate>, SignalSubscription> _subscriptions =
            new Dictionary<Tuple<Type, Delegate>, SignalSubscription>();

        internal SignalBus(DiContainer container)
        {
            _container = container;
        }

        public void Fire<TSignal>()
        {
            GetDeclaration(typeof(TSignal)).Fire(Activator.CreateInstance<TSignal>());
        }

        public void Fire<TSignal>(TSignal signal)
        {
            GetDeclaration(signal == null ? typeof(TSignal) : signal.GetType()).Fire(signal);
        }

        public void Subscribe<TSignal>(Action<TSignal> callback)
        {
            Add(typeof(TSignal), callback, signal => callback((TSignal)signal));
        }

        public void Subscribe<TSignal>(Action callback)
        {
            Add(typeof(TSignal), callback, signal => callback());
        }

        public void TryUnsubscribe<TSignal>(Action<TSignal> callback)
        {
            Remove(typeof(TSignal), callback);
        }

        public void TryUnsubscribe<TSignal>(Action callback)
        {
            Remove(typeof(TSignal), callback);
        }

        /// <summary>
        /// Drops every subscription made through this bus (its container is going away).
        /// </summary>
        internal void UnsubscribeAll()
        {
            foreach (var key in _subscriptions.Keys.ToList())
            {
                Remove(key.Item1, key.Item2);
            }
        }

        private void Add(Type signalType, Delegate callback, Action<object> handler)
        {
            var declaration = GetDeclaration(signalType);
            var key = Tuple.Create(signalType, callback);
            if (_subscriptions.ContainsKey(key))
            {
                throw new ZenjectException("Tried subscribing to the same signal '" + signalType + "' with the same callback twice.");
            }
            var subscription = new SignalSubscription { Handler = handler };
            _subscriptions[key] = subscription;
            declaration.Subscriptions.Add(subscription);
        }

        private void Remove(Type signalType, Delegate callback)
        {
            var key = Tuple.Create(signalType, callback);
            SignalSubscription subscription;
            if (!_subscriptions.TryGetValue(key, out subscription))
            {
                return;
            }
            _subscriptions.Remove(key);
            subscription.Active = false;
            GetDeclaration(signalType).Subscriptions.Remove(subscription);
        }

        private SignalDeclaration GetDeclaration(Type signalType)
        {
            for (var container = _container; container != null; container = container.Parent)
            {
                SignalDeclaration declaration;
                if (container.Signals.TryGetValue(signalType, out declaration))
                {
                    return declaration;
                }
            }
            throw new ZenjectException("Fired or subscribed to undeclared signal '" + signalType + "'.");
        }
    }
}
