// Stand-in for Zenject (Extenject DI framework): DiContainer - bindings, resolution through parent
// containers, reflection injection (fields incl. readonly, get-only auto-properties, methods, constructors),
// instantiation of plain classes and of prefab resources.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Zenject
{
    internal enum BindScope
    {
        Transient,
        Single,
        Cached
    }

    /// <summary>
    /// How a binding makes its object: a given instance, a method, a prefab resource or a new instance.
    /// </summary>
    internal class Provider
    {
        public Type ConcreteType;
        public bool HasInstance;
        public object Instance;
        public Func<InjectContext, object> Method;
        public string PrefabResource;
        public Transform Parent;
        public bool InHierarchy;

        public bool IsNew
        {
            get { return !HasInstance && Method == null && !InHierarchy; }
        }

        public object Create(DiContainer container, InjectContext context, Action<object> onCreated)
        {
            if (HasInstance)
            {
                return Instance;
            }
            if (Method != null)
            {
                return Method(context);
            }
            if (PrefabResource != null)
            {
                return container.InstantiatePrefabResourceForComponent(ConcreteType, PrefabResource, Parent);
            }
            if (InHierarchy)
            {
                return container.FindComponentInHierarchy(ConcreteType);
            }
            return container.Instantiate(ConcreteType, onCreated);
        }
    }

    internal class Binding
    {
        public readonly List<Type> Contracts = new List<Type>();
        public readonly Provider Provider = new Provider();
        public object Id;
        public BindScope Scope;
        public bool NonLazy;
        public Type WhenInjectedInto;
        private bool _hasCached;
        private object _cached;

        public bool Matches(InjectContext context)
        {
            return Equals(Id, context.Identifier) && (WhenInjectedInto == null
                || (context.ObjectType != null && WhenInjectedInto.IsAssignableFrom(context.ObjectType)));
        }

        public object GetInstance(DiContainer container, InjectContext context)
        {
            if (Scope == BindScope.Transient)
            {
                return Provider.Create(container, context, null);
            }
            if (_hasCached)
            {
                return _cached;
            }
            // AsSingle of a new object is shared by every binding of the same concrete type in the container.
            var shared = Scope == BindScope.Single && Provider.IsNew ? Provider.ConcreteType : null;
            object instance;
            if (shared != null && container.Singletons.TryGetValue(shared, out instance))
            {
                Keep(container, shared, instance);
                return instance;
            }
            // Kept before member injection, so singletons may refer to each other through fields.
            instance = Provider.Create(container, context, o => Keep(container, shared, o));
            Keep(container, shared, instance);
            return instance;
        }

        private void Keep(DiContainer container, Type shared, object instance)
        {
            _cached = instance;
            _hasCached = true;
            if (shared != null)
            {
                container.Singletons[shared] = instance;
            }
        }
    }

    internal class InjectMember
    {
        public Type Type;
        public InjectAttribute Attribute;
        public Action<object, object> Setter;
    }

    internal class InjectTypeInfo
    {
        public ConstructorInfo Constructor;
        public readonly List<InjectMember> Members = new List<InjectMember>();
        public readonly List<MethodInfo> Methods = new List<MethodInfo>();
    }

    public class DiContainer
    {
        private const BindingFlags DeclaredFlags =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, InjectTypeInfo> TypeInfos = new Dictionary<Type, InjectTypeInfo>();
        private static readonly HashSet<Type> Constructing = new HashSet<Type>();

        private readonly DiContainer _parent;
        private readonly Dictionary<Type, List<Binding>> _byContract = new Dictionary<Type, List<Binding>>();
        private readonly List<Binding> _bindings = new List<Binding>();
        internal readonly Dictionary<Type, object> Singletons = new Dictionary<Type, object>();
        internal readonly Dictionary<Type, SignalDeclaration> Signals = new Dictionary<Type, SignalDeclaration>();

        public DiContainer() : this(null)
        {
        }

        internal DiContainer(DiContainer parent)
        {
            _parent = parent;
            Bind<DiContainer>().FromInstance(this);
        }

        internal DiContainer Parent
        {
            get { return _parent; }
        }

        public DiContainer CreateSubContainer()
        {
            return new DiContainer(this);
        }

        #region Binding

        public ConcreteIdBinder<TContract> Bind<TContract>()
        {
            return new ConcreteIdBinder<TContract>(AddBinding(typeof(TContract), new[] { typeof(TContract) }));
        }

        public ConcreteIdBinder<object> Bind(Type contractType)
        {
            return new ConcreteIdBinder<object>(AddBinding(contractType, new[] { contractType }));
        }

        public ConcreteIdBinder<TConcrete> BindInterfacesTo<TConcrete>()
        {
            return new ConcreteIdBinder<TConcrete>(AddBinding(typeof(TConcrete), typeof(TConcrete).GetInterfaces()));
        }

        public ConcreteIdBinder<TConcrete> BindInterfacesAndSelfTo<TConcrete>()
        {
            var contracts = typeof(TConcrete).GetInterfaces().Concat(new[] { typeof(TConcrete) });
            return new ConcreteIdBinder<TConcrete>(AddBinding(typeof(TConcrete), contracts));
        }

        public MemoryPoolBinder<TItem> BindMemoryPool<TItem, TPool>() where TPool : MemoryPoolBase<TItem>
        {
            var binding = AddBinding(typeof(TPool), new[] { typeof(TPool) });
            var items = new Provider { ConcreteType = typeof(TItem) };
            var binder = new MemoryPoolBinder<TItem>(binding, items);
            binding.Scope = BindScope.Cached;
            binding.Provider.Method = context =>
            {
                var pool = (TPool)Instantiate(typeof(TPool), null);
                pool.Setup(() => (TItem)items.Create(this, context, null), binder.InitialSize);
                return pool;
            };
            return binder;
        }

        public FactoryBinder<TValue> BindFactory<TValue, TFactory>() where TFactory : PlaceholderFactory<TValue>
        {
            var binding = AddBinding(typeof(TFactory), new[] { typeof(TFactory) });
            var items = new Provider { ConcreteType = typeof(TValue) };
            binding.Scope = BindScope.Cached;
            binding.Provider.Method = context =>
            {
                var factory = (TFactory)Instantiate(typeof(TFactory), null);
                factory.Creator = () => (TValue)items.Create(this, context, null);
                return factory;
            };
            return new FactoryBinder<TValue>(binding, items);
        }

        private Binding AddBinding(Type concreteType, IEnumerable<Type> contracts)
        {
            var binding = new Binding();
            binding.Provider.ConcreteType = concreteType;
            foreach (var contract in contracts)
            {
                binding.Contracts.Add(contract);
                List<Binding> list;
                if (!_byContract.TryGetValue(contract, out list))
                {
                    _byContract[contract] = list = new List<Binding>();
                }
                list.Add(binding);
            }
            _bindings.Add(binding);
            return binding;
        }

        internal bool HasLocalBinding(Type contract)
        {
            return _byContract.ContainsKey(contract);
        }

        #endregion

        #region Resolving

        public TContract Resolve<TContract>()
        {
            return (TContract)Resolve(typeof(TContract));
        }

        public object Resolve(Type contractType)
        {
            return Resolve(new InjectContext { Container = this, MemberType = contractType });
        }

        public TContract TryResolve<TContract>() where TContract : class
        {
            return (TContract)Resolve(new InjectContext { Container = this, MemberType = typeof(TContract), Optional = true });
        }

        /// <summary>
        /// Every unconditional binding of the contract in this container and its parents.
        /// </summary>
        public List<TContract> ResolveAll<TContract>()
        {
            var result = new List<TContract>();
            for (var container = this; container != null; container = container._parent)
            {
                result.AddRange(container.ResolveAllLocal(typeof(TContract)).Cast<TContract>());
            }
            return result;
        }

        internal List<object> ResolveAllLocal(Type contract)
        {
            var result = new List<object>();
            List<Binding> list;
            if (_byContract.TryGetValue(contract, out list))
            {
                var context = new InjectContext { Container = this, MemberType = contract };
                foreach (var binding in list.Where(b => b.Id == null && b.WhenInjectedInto == null).ToList())
                {
                    var instance = binding.GetInstance(this, context);
                    if (!result.Contains(instance))
                    {
                        result.Add(instance);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds every NonLazy binding, in binding order.
        /// </summary>
        internal void ResolveRoots()
        {
            foreach (var binding in _bindings.Where(b => b.NonLazy).ToList())
            {
                binding.GetInstance(this, new InjectContext { Container = this, MemberType = binding.Contracts[0] });
            }
        }

        internal object Resolve(InjectContext context)
        {
            for (var container = this; container != null; container = container._parent)
            {
                var binding = container.FindBinding(context);
                if (binding != null)
                {
                    return binding.GetInstance(container, context);
                }
            }
            if (context.Optional)
            {
                return null;
            }
            throw new ZenjectException(string.Format("Unable to resolve '{0}'{1}{2}.", context.MemberType,
                context.Identifier == null ? "" : " with id '" + context.Identifier + "'",
                context.ObjectType == null ? "" : " while building object with type '" + context.ObjectType + "'"));
        }

        private Binding FindBinding(InjectContext context)
        {
            List<Binding> list;
            if (!_byContract.TryGetValue(context.MemberType, out list))
            {
                return null;
            }
            var matches = list.Where(b => b.Matches(context)).ToList();
            if (matches.Count > 1 && matches.Any(b => b.WhenInjectedInto != null))
            {
                matches = matches.Where(b => b.WhenInjectedInto != null).ToList();
            }
            if (matches.Count > 1)
            {
                throw new ZenjectException("Found multiple matches when only one was expected for type '"
                    + context.MemberType + "'" + (context.ObjectType == null ? "" : " injected into '" + context.ObjectType + "'"));
            }
            return matches.FirstOrDefault();
        }

        #endregion

        #region Injection and instantiation

        public TContract Instantiate<TContract>()
        {
            return (TContract)Instantiate(typeof(TContract), null);
        }

        internal object Instantiate(Type type, Action<object> onCreated)
        {
            if (type.IsAbstract || type.IsInterface || typeof(Component).IsAssignableFrom(type))
            {
                throw new ZenjectException("Cannot instantiate type '" + type + "' with new (abstract, interface or component).");
            }
            var info = GetTypeInfo(type);
            if (!Constructing.Add(type))
            {
                throw new ZenjectException("Circular constructor dependency while building '" + type + "'.");
            }
            object instance;
            try
            {
                instance = info.Constructor == null
                    ? Activator.CreateInstance(type)
                    : info.Constructor.Invoke(ResolveParameters(info.Constructor.GetParameters(), type, null));
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                Constructing.Remove(type);
            }
            if (onCreated != null)
            {
                onCreated(instance);
            }
            Inject(instance);
            return instance;
        }

        /// <summary>
        /// Fills [Inject] fields and properties, then calls [Inject] methods (base classes first).
        /// </summary>
        public void Inject(object injectable)
        {
            var type = injectable.GetType();
            var info = GetTypeInfo(type);
            foreach (var member in info.Members)
            {
                var value = Resolve(new InjectContext
                {
                    Container = this, MemberType = member.Type, Identifier = member.Attribute.Id,
                    Optional = member.Attribute.Optional, ObjectType = type, ObjectInstance = injectable
                });
                if (value != null || !member.Attribute.Optional)
                {
                    member.Setter(injectable, value);
                }
            }
            foreach (var method in info.Methods)
            {
                var args = ResolveParameters(method.GetParameters(), type, injectable);
                try
                {
                    method.Invoke(injectable, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        private object[] ResolveParameters(ParameterInfo[] parameters, Type objectType, object instance)
        {
            var args = new object[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                var parameter = parameters[i];
                var attribute = (InjectAttribute)parameter.GetCustomAttribute(typeof(InjectAttribute), false);
                var value = Resolve(new InjectContext
                {
                    Container = this, MemberType = parameter.ParameterType, ObjectType = objectType, ObjectInstance = instance,
                    Identifier = attribute == null ? null : attribute.Id,
                    Optional = (attribute != null && attribute.Optional) || parameter.HasDefaultValue
                });
                args[i] = value == null && parameter.HasDefaultValue ? parameter.DefaultValue : value;
            }
            return args;
        }

        private static InjectTypeInfo GetTypeInfo(Type type)
        {
            InjectTypeInfo info;
            if (TypeInfos.TryGetValue(type, out info))
            {
                return info;
            }
            info = new InjectTypeInfo();
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (var t in chain)
            {
                foreach (var field in t.GetFields(DeclaredFlags))
                {
                    var attribute = (InjectAttribute)field.GetCustomAttribute(typeof(InjectAttribute), false);
                    if (attribute != null)
                    {
                        info.Members.Add(new InjectMember { Type = field.FieldType, Attribute = attribute, Setter = field.SetValue });
                    }
                }
                foreach (var property in t.GetProperties(DeclaredFlags))
                {
                    var attribute = (InjectAttribute)property.GetCustomAttribute(typeof(InjectAttribute), false);
                    if (attribute != null)
                    {
                        info.Members.Add(new InjectMember
                        {
                            Type = property.PropertyType, Attribute = attribute, Setter = PropertySetter(t, property)
                        });
                    }
                }
                foreach (var method in t.GetMethods(DeclaredFlags))
                {
                    // An override is reached through its base definition by virtual dispatch.
                    if (method.IsDefined(typeof(InjectAttribute), false)
                        && !info.Methods.Any(m => m == method.GetBaseDefinition()))
                    {
                        info.Methods.Add(method);
                    }
                }
            }
            var constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info.Constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute), false))
                ?? constructors.OrderBy(c => c.IsPublic ? 0 : 1).ThenByDescending(c => c.GetParameters().Length).FirstOrDefault();
            TypeInfos[type] = info;
            return info;
        }

        private static Action<object, object> PropertySetter(Type declaringType, PropertyInfo property)
        {
            var setter = property.GetSetMethod(true);
            if (setter != null)
            {
                return (o, v) => setter.Invoke(o, new[] { v });
            }
            var backingField = declaringType.GetField("<" + property.Name + ">k__BackingField", DeclaredFlags);
            if (backingField == null)
            {
                throw new ZenjectException("[Inject] property '" + declaringType + "." + property.Name + "' has no setter or backing field.");
            }
            return backingField.SetValue;
        }

        #endregion

        #region Prefabs

        public T InstantiatePrefabResourceForComponent<T>(string resourcePath)
        {
            return (T)InstantiatePrefabResourceForComponent(typeof(T), resourcePath, null);
        }

        public T InstantiatePrefabResourceForComponent<T>(string resourcePath, Transform parentTransform)
        {
            return (T)InstantiatePrefabResourceForComponent(typeof(T), resourcePath, parentTransform);
        }

        /// <summary>
        /// Clones the prefab inactive, injects every MonoBehaviour of the clone, then activates it
        /// (Awake and OnEnable run after injection).
        /// </summary>
        internal object InstantiatePrefabResourceForComponent(Type componentType, string resourcePath, Transform parent)
        {
            var prefab = Resources.Load<GameObject>(resourcePath);
            if (prefab == null)
            {
                throw new ZenjectException("Could not find prefab resource at '" + resourcePath + "'.");
            }
            var wasActive = prefab.activeSelf;
            prefab.SetActive(false);
            GameObject clone;
            try
            {
                clone = parent == null ? UnityEngine.Object.Instantiate(prefab) : UnityEngine.Object.Instantiate(prefab, parent);
            }
            finally
            {
                prefab.SetActive(wasActive);
            }
            foreach (var behaviour in InjectableBehaviours(clone))
            {
                Inject(behaviour);
            }
            var component = clone.GetComponentsInChildren<Component>(true).FirstOrDefault(componentType.IsInstanceOfType);
            if (wasActive)
            {
                clone.SetActive(true);
            }
            if (component == null)
            {
                throw new ZenjectException("Prefab resource '" + resourcePath + "' has no component '" + componentType + "'.");
            }
            return component;
        }

        internal object FindComponentInHierarchy(Type componentType)
        {
            var context = TryResolve<SceneContext>();
            var roots = context != null ? context.gameObject.scene.GetRootGameObjects() : new[] { ProjectContext.Instance.gameObject };
            var component = roots.SelectMany(root => root.GetComponentsInChildren<Component>(true)).FirstOrDefault(componentType.IsInstanceOfType);
            if (component == null)
            {
                throw new ZenjectException("Could not find a component of type '" + componentType + "' in the hierarchy.");
            }
            return component;
        }

        /// <summary>
        /// The MonoBehaviours of a tree, inactive ones included, children before their parents.
        /// </summary>
        internal static IEnumerable<MonoBehaviour> InjectableBehaviours(GameObject root)
        {
            return root.GetComponentsInChildren<MonoBehaviour>(true).Reverse();
        }

        #endregion
    }
}
