using NORLAVEX.Battle.Accessories.Config;
using NORLAVEX.Core;

namespace NORLAVEX.Battle.Accessories.Behaviours
{
    /// <summary>
    /// The scene object that plays an accessory once its use is confirmed, ticked at the fixed
    /// step.
    /// </summary>
    public interface IAccessoryBehaviour : IFixedUpdater
    {
        void BeginUseAccessory(IAccessoryBehaviourConfig config);
    }
}
