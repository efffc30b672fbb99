namespace NORLAVEX.Battle.Targets.Pointers.Domain
{
    /// <summary>
    /// Cone that grows to TargetLength while the enhanced aim is held.
    /// </summary>
    public class RangePointer : BasePointer
    {
        public RangePointer(float targetLength)
        {
            TargetLength = targetLength;
        }

        public float TargetLength { get; }
    }
}
