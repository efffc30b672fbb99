namespace NORLAVEX.Battle.Targeting.Aiming
{
    /// <summary>
    /// What a shot is aimed at: a target, a direction or an endpoint (see the implementations).
    /// </summary>
    public interface IAim
    {
    }
}
