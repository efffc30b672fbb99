namespace NORLAVEX.Network.Interpolation
{
    /// <summary>
    /// Source of the interpolation for units the server moves; held by the control handlers
    /// factory for the network handlers.
    /// </summary>
    public class InterpolationFactory
    {
    }
}
