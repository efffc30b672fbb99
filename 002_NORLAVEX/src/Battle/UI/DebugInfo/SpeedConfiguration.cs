using NORLAVEX.Battle.Unit;
using UnityEngine;

namespace NORLAVEX.Battle.UI.DebugInfo
{
    /// <summary>
    /// Debug panel of the animation test scene; it is handed the unit whose speed the test changes.
    /// </summary>
    public class SpeedConfiguration : MonoBehaviour
    {
        public IUnitController Unit { get; private set; }

        public void InitUnit(IUnitController unit)
        {
            Unit = unit;
        }
    }
}
