namespace NORLAVEX.Battle.Targets.Pointers.Domain
{
    /// <summary>
    /// Cone that narrows to TargetAngle while the enhanced aim is held.
    /// </summary>
    public class AccuracyPointer : BasePointer
    {
        public AccuracyPointer(float targetAngle)
        {
            TargetAngle = targetAngle;
        }

        public float TargetAngle { get; }
    }
}
