namespace NORLAVEX.Battle.Targets.Pointers.Domain
{
    /// <summary>
    /// Cone whose shape stays; holding the enhanced aim raises the damage instead.
    /// </summary>
    public class DamagePointer : BasePointer
    {
    }
}
