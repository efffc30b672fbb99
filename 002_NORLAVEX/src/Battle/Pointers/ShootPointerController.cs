namespace NORLAVEX.Battle.Pointers
{
    /// <summary>
    /// The battle's controller of on-screen shot pointers. The tutorial client takes it as a
    /// dependency and calls nothing on it, so it has no members yet.
    /// </summary>
    public class ShootPointerController
    {
    }
}
