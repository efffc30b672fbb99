/*
 * Base for per-type accessory controllers owned by AccessoryManager, which ticks them through
 * Update and calls UseAccessory; subclasses turn a use config into a behaviour config and report
 * readiness through CouldUse.
 */
using NORLAVEX.Battle.Accessories.Config;
using NORLAVEX.Battle.Accessories.Factories;
using Zenject;

namespace NORLAVEX.Battle.Accessories
{
	public abstract class AccessoryController : IAccessoryController
	{
		protected readonly IAccessoryFactory AccessoryFactory;

		public abstract bool CouldUse { get; }

		public AccessoryController(IAccessoryFactory accessoryFactory)
		{
			AccessoryFactory = accessoryFactory;
		}

		public void BeginUseAccessory()
		{
		}

		/// <summary>
		/// Delegates straight to the subclass, whose result may be null when it rejects the use.
		/// </summary>
		public IAccessoryBehaviourConfig UseAccessory(IAccessoryUseConfig accessoryBehaviourConfig)
		{
			return OnEndUseAccessory(accessoryBehaviourConfig);
		}

		protected abstract IAccessoryBehaviourConfig OnEndUseAccessory(IAccessoryUseConfig behaviourConfig);

		public virtual void Update(float deltaTime)
		{
		}
	}
}
