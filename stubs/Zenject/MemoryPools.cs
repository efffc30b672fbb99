// Stand-in for Zenject (Extenject DI framework): memory pools (MemoryPool, MonoMemoryPool with 0/1 spawn
// parameters) and placeholder factories; their items are made as the BindMemoryPool/BindFactory chain says.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    public abstract class MemoryPoolBase<TContract>
    {
        private readonly Stack<TContract> _inactive = new Stack<TContract>();
        private Func<TContract> _create;

        internal void Setup(Func<TContract> create, int initialSize)
        {
            _create = create;
            for (var i = 0; i < initialSize; i++)
            {
                _inactive.Push(Allocate());
            }
        }

        public void Despawn(TContract item)
        {
            if (_inactive.Contains(item))
            {
                throw new ZenjectException("Tried to return an item to pool " + GetType() + " twice.");
            }
            OnDespawned(item);
            _inactive.Push(item);
        }

        protected TContract GetInternal()
        {
            var item = _inactive.Count > 0 ? _inactive.Pop() : Allocate();
            OnSpawned(item);
            return item;
        }

        private TContract Allocate()
        {
            if (_create == null)
            {
                throw new ZenjectException("Pool " + GetType() + " was not bound with BindMemoryPool.");
            }
            var item = _create();
            if (item == null)
            {
                throw new ZenjectException("Pool " + GetType() + " made a null item.");
            }
            OnCreated(item);
            return item;
        }

        protected virtual void OnCreated(TContract item)
        {
        }

        protected virtual void OnSpawned(TContract item)
        {
        }

        protected virtual void OnDespawned(TContract item)
        {
        }
    }

    public class MemoryPool<TValue> : MemoryPoolBase<TValue>
    {
        public TValue Spawn()
        {
            var item = GetInternal();
            Reinitialize(item);
            return item;
        }

        protected virtual void Reinitialize(TValue item)
        {
        }
    }

    public class MemoryPool<TParam1, TValue> : MemoryPoolBase<TValue>
    {
        public TValue Spawn(TParam1 param1)
        {
            var item = GetInternal();
            Reinitialize(param1, item);
            return item;
        }

        protected virtual void Reinitialize(TParam1 param1, TValue item)
        {
        }
    }

    /// <summary>
    /// MonoMemoryPool items are inactive while in the pool and return under their first parent when despawned.
    /// </summary>
    internal class MonoPoolItems
    {
        private Transform _originalParent;

        public void Created(Component item)
        {
            item.gameObject.SetActive(false);
            _originalParent = item.transform.parent;
        }

        public void Despawned(Component item)
        {
            item.gameObject.SetActive(false);
            if (item.transform.parent != _originalParent)
            {
                item.transform.SetParent(_originalParent, false);
            }
        }
    }

    public class MonoMemoryPool<TValue> : MemoryPool<TValue> where TValue : Component
    {
        private readonly MonoPoolItems _items = new MonoPoolItems();

        protected override void OnCreated(TValue item)
        {
            _items.Created(item);
        }

        protected override void OnSpawned(TValue item)
        {
            item.gameObject.SetActive(true);
        }

        protected override void OnDespawned(TValue item)
        {
            _items.Despawned(item);
        }
    }

    public class MonoMemoryPool<TParam1, TValue> : MemoryPool<TParam1, TValue> where TValue : Component
    {
        private readonly MonoPoolItems _items = new MonoPoolItems();

        protected override void OnCreated(TValue item)
        {
            _items.Created(item);
        }

        protected override void OnSpawned(TValue item)
        {
            item.gameObject.SetActive(true);
        }

        protected override void OnDespawned(TValue item)
        {
            _items.Despawned(item);
        }
    }

    public class PlaceholderFactory<TValue> : IFactory<TValue>
    {
        internal Func<TValue> Creator;

        public virtual TValue Create()
        {
            if (Creator == null)
            {
                throw new ZenjectException("Factory " + GetType() + " was not bound with BindFactory.");
            }
            return Creator();
        }
    }

    /// <summary>
    /// The older name of PlaceholderFactory.
    /// </summary>
    public class Factory<TValue> : PlaceholderFactory<TValue>
    {
    }
}
