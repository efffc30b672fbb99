using NORLAVEX.Battle.Accessories.Config;

namespace NORLAVEX.Battle.Accessories
{
    /// <summary>
    /// Per-type use of an accessory: UseAccessory turns a use request into the behaviour config,
    /// or null when the use is rejected; Update advances it by the fixed delta.
    /// </summary>
    public interface IAccessoryController
    {
        bool CouldUse { get; }

        void BeginUseAccessory();

        IAccessoryBehaviourConfig UseAccessory(IAccessoryUseConfig accessoryBehaviourConfig);

        void Update(float deltaTime);
    }
}
