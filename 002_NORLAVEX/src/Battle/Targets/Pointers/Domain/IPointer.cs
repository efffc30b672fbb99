/*
 * Pointer contract with a settable aim time and length and a read-only angle.
 */
using NORLAVEX.Targets.Pointers;

namespace NORLAVEX.Battle.Targets.Pointers.Domain
{
    public interface IPointer
    {
        float AimTime { get; set; }
        float Angle { get; }
        float Length { get; set; }
    }
}
