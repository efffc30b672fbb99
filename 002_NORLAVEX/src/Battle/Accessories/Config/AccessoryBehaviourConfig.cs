/*
 * Base for per-throw behaviour data; Reinitialize resets it through the subclass's ClearData.
 */
namespace NORLAVEX.Battle.Accessories.Config
{
	public abstract class AccessoryBehaviourConfig<T> : IAccessoryBehaviourConfig where T : class, IAccessoryBehaviourConfig
	{
		protected abstract void ClearData();

		public void Reinitialize()
		{
			ClearData();
		}
	}
}
