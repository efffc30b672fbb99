using NORLAVEX.Battle.Destroyable;

namespace NORLAVEX.Battle.Targeting.Aiming
{
    /// <summary>
    /// Aims at a destroyable controller and carries no direction or animation time.
    /// </summary>
    public class TargetAim : IAim
    {
        /// <summary> Vew model of target </summary>
        public IDestroyableController Target { get; set; }
    }
}
