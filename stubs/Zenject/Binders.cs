// Stand-in for Zenject (Extenject DI framework): the fluent binding chains (To, From*, As*, WithId, NonLazy,
// WhenInjectedInto, UnderTransform, WithInitialSize, FromComponentInHierarchy) returned by Bind/BindMemoryPool/BindFactory.
using System;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Shared steps: scope, id and laziness apply to the binding; the From* steps say how its objects
    /// (or, for pools and factories, their items) are made. Steps may come in any order.
    /// </summary>
    public abstract class BinderBase<TSelf, TValue> where TSelf : BinderBase<TSelf, TValue>
    {
        internal readonly Binding Binding;
        internal readonly Provider Items;

        internal BinderBase(Binding binding, Provider items)
        {
            Binding = binding;
            Items = items;
        }

        public TSelf WithId(object id)
        {
            Binding.Id = id;
            return (TSelf)this;
        }

        public TSelf FromNew()
        {
            return (TSelf)this;
        }

        public TSelf FromMethod(Func<InjectContext, TValue> method)
        {
            Items.Method = context => method(context);
            return (TSelf)this;
        }

        public TSelf FromComponentInNewPrefabResource(string resourcePath)
        {
            Items.PrefabResource = resourcePath;
            return (TSelf)this;
        }

        /// <summary>
        /// The first such component in the context's scene (the project context's objects for the project
        /// container), inactive objects included; it is not injected again.
        /// </summary>
        public TSelf FromComponentInHierarchy()
        {
            Items.InHierarchy = true;
            return (TSelf)this;
        }

        public TSelf UnderTransform(Transform parent)
        {
            Items.Parent = parent;
            return (TSelf)this;
        }

        public TSelf AsSingle()
        {
            Binding.Scope = BindScope.Single;
            return (TSelf)this;
        }

        public TSelf AsCached()
        {
            Binding.Scope = BindScope.Cached;
            return (TSelf)this;
        }

        public TSelf AsTransient()
        {
            Binding.Scope = BindScope.Transient;
            return (TSelf)this;
        }

        public TSelf NonLazy()
        {
            Binding.NonLazy = true;
            return (TSelf)this;
        }
    }

    public class ConcreteIdBinder<TContract> : BinderBase<ConcreteIdBinder<TContract>, TContract>
    {
        internal ConcreteIdBinder(Binding binding) : base(binding, binding.Provider)
        {
        }

        public ConcreteIdBinder<TContract> To<TConcrete>() where TConcrete : TContract
        {
            Items.ConcreteType = typeof(TConcrete);
            return this;
        }

        public ConcreteIdBinder<TContract> FromInstance(TContract instance)
        {
            Items.HasInstance = true;
            Items.Instance = instance;
            return this;
        }

        public ConcreteIdBinder<TContract> WhenInjectedInto<T>()
        {
            Binding.WhenInjectedInto = typeof(T);
            return this;
        }
    }

    public class MemoryPoolBinder<TItem> : BinderBase<MemoryPoolBinder<TItem>, TItem>
    {
        internal int InitialSize;

        internal MemoryPoolBinder(Binding binding, Provider items) : base(binding, items)
        {
        }

        public MemoryPoolBinder<TItem> WithInitialSize(int size)
        {
            InitialSize = size;
            return this;
        }
    }

    public class FactoryBinder<TValue> : BinderBase<FactoryBinder<TValue>, TValue>
    {
        internal FactoryBinder(Binding binding, Provider items) : base(binding, items)
        {
        }
    }
}
