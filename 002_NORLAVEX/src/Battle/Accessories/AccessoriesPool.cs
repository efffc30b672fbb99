using NORLAVEX.Battle.Accessories.Config;
using Zenject;

namespace NORLAVEX.Battle.Accessories {
	public class AccessoriesPool : MemoryPool<IAccessoryBehaviourConfig> {
		//Facade to locale Zenject binding
	}
}
