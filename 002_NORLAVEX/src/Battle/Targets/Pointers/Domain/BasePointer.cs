namespace NORLAVEX.Battle.Targets.Pointers.Domain
{
    /// <summary>
    /// The aim cone of a weapon: its angle, its length and how long an enhanced aim takes.
    /// </summary>
    public class BasePointer : IPointer
    {
        public float AimTime { get; set; }

        public float Angle { get; set; }

        public float Length { get; set; }
    }
}
