// Stand-in for Zenject (Extenject DI framework): ProjectContext, SceneContext and ZenjectSceneLoader, with the
// lifecycle kernel they run (NonLazy roots, IInitializable, ITickable/IFixedTickable/ILateTickable from the
// context's own Update/FixedUpdate/LateUpdate, IDisposable in reverse order when the context is destroyed).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    internal class LifecycleKernel
    {
        private List<ITickable> _tickables = new List<ITickable>();
        private List<IFixedTickable> _fixedTickables = new List<IFixedTickable>();
        private List<ILateTickable> _lateTickables = new List<ILateTickable>();
        private List<IDisposable> _disposables = new List<IDisposable>();
        private DiContainer _container;

        public bool Running { get; private set; }

        private List<IInitializable> _initializables = new List<IInitializable>();

        /// <summary>
        /// Builds the NonLazy roots and collects the lifecycle objects; Initialize runs them later.
        /// </summary>
        public void Resolve(DiContainer container)
        {
            _container = container;
            container.ResolveRoots();
            _initializables = container.ResolveAllLocal(typeof(IInitializable)).Cast<IInitializable>().ToList();
            _tickables = container.ResolveAllLocal(typeof(ITickable)).Cast<ITickable>().ToList();
            _fixedTickables = container.ResolveAllLocal(typeof(IFixedTickable)).Cast<IFixedTickable>().ToList();
            _lateTickables = container.ResolveAllLocal(typeof(ILateTickable)).Cast<ILateTickable>().ToList();
            _disposables = container.ResolveAllLocal(typeof(IDisposable)).Cast<IDisposable>().ToList();
            Running = true;
        }

        public void Initialize()
        {
            foreach (var initializable in _initializables)
            {
                initializable.Initialize();
            }
        }

        public void Tick()
        {
            _tickables.ForEach(t => t.Tick());
        }

        public void FixedTick()
        {
            _fixedTickables.ForEach(t => t.FixedTick());
        }

        public void LateTick()
        {
            _lateTickables.ForEach(t => t.LateTick());
        }

        public void Dispose()
        {
            if (!Running)
            {
                return;
            }
            Running = false;
            for (var i = _disposables.Count - 1; i >= 0; i--)
            {
                try
                {
                    _disposables[i].Dispose();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            var bus = _container.HasLocalBinding(typeof(SignalBus)) ? _container.Resolve<SignalBus>() : null;
            if (bus != null)
            {
                bus.UnsubscribeAll();
            }
        }
    }

    /// <summary>
    /// A context ticks the lifecycle objects of its container from its own Update, FixedUpdate and
    /// LateUpdate, and disposes them when it is destroyed.
    /// </summary>
    public abstract class Context : MonoBehaviour
    {
        internal readonly LifecycleKernel Kernel = new LifecycleKernel();

        private void Update()
        {
            Kernel.Tick();
        }

        private void FixedUpdate()
        {
            Kernel.FixedTick();
        }

        private void LateUpdate()
        {
            Kernel.LateTick();
        }

        protected virtual void OnDestroy()
        {
            Kernel.Dispose();
        }
    }

    /// <summary>
    /// The project-wide context: a DontDestroyOnLoad object whose container is the parent of every scene's.
    /// </summary>
    public class ProjectContext : Context
    {
        private static ProjectContext _instance;
        private DiContainer _container;

        public static ProjectContext Instance
        {
            get
            {
                if (_instance == null)
                {
                    var gameObject = new GameObject("ProjectContext");
                    DontDestroyOnLoad(gameObject);
                    _instance = gameObject.AddComponent<ProjectContext>();
                }
                return _instance;
            }
        }

        public DiContainer Container
        {
            get
            {
                if (_container == null)
                {
                    _container = new DiContainer();
                    SignalBusInstaller.Install(_container);
                    _container.Bind<ZenjectSceneLoader>().AsSingle();
                }
                return _container;
            }
        }

        /// <summary>
        /// Runs the project bindings, builds the NonLazy ones and initializes; ticking starts with the next frame.
        /// </summary>
        public void Run(Action<DiContainer> installBindings)
        {
            installBindings(Container);
            Kernel.Resolve(Container);
            Kernel.Initialize();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }

    /// <summary>
    /// One scene's context: a child container of the project container, living as long as its scene.
    /// </summary>
    public class SceneContext : Context
    {
        public DiContainer Container { get; private set; }

        public void Run(Action<DiContainer> installBindings, params MonoInstaller[] monoInstallers)
        {
            Container = ProjectContext.Instance.Container.CreateSubContainer();
            Container.Bind<SceneContext>().FromInstance(this);
            SignalBusInstaller.Install(Container);
            var extraBindings = ZenjectSceneLoader.TakeExtraBindings(gameObject.scene.name);
            if (extraBindings != null)
            {
                extraBindings(Container);
            }
            foreach (var installer in monoInstallers)
            {
                Container.Inject(installer);
                installer.InstallBindings();
            }
            if (installBindings != null)
            {
                installBindings(Container);
            }
            foreach (var root in gameObject.scene.GetRootGameObjects())
            {
                foreach (var behaviour in DiContainer.InjectableBehaviours(root))
                {
                    if (!(behaviour is MonoInstaller || behaviour is SceneContext || behaviour is ProjectContext))
                    {
                        Container.Inject(behaviour);
                    }
                }
            }
            Kernel.Resolve(Container);
        }

        /// <summary>
        /// Initialize runs from Start, as the scene kernel does, so the scene's objects have had their
        /// Awake first.
        /// </summary>
        private void Start()
        {
            Kernel.Initialize();
        }
    }

    public class ZenjectSceneLoader
    {
        private static readonly Dictionary<string, Action<DiContainer>> PendingExtraBindings = new Dictionary<string, Action<DiContainer>>();

        /// <summary>
        /// The extra bindings are applied by the SceneContext of that scene, before its installers.
        /// </summary>
        public void LoadScene(string sceneName, LoadSceneMode loadMode = LoadSceneMode.Single,
            Action<DiContainer> extraBindings = null)
        {
            PendingExtraBindings[sceneName] = extraBindings;
            SceneManager.LoadScene(sceneName, loadMode);
        }

        internal static Action<DiContainer> TakeExtraBindings(string sceneName)
        {
            Action<DiContainer> extraBindings;
            PendingExtraBindings.TryGetValue(sceneName, out extraBindings);
            PendingExtraBindings.Remove(sceneName);
            return extraBindings;
        }
    }
}
