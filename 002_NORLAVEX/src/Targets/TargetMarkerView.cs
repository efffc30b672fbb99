/*
 * Scales the marker uniformly to the given distance only while it lies between 4 and 12. Outside
 * that range the previous scale is kept, so 3 or 15 changes nothing.
 */
using UnityEngine;

namespace NORLAVEX.Targets
{
    public class TargetMarkerView : MonoBehaviour
    {
        private const float MinSize = 4f;
        private const float MaxSize = 12f;

        public void SetSize(float distance)
        {
            if (distance < MinSize || distance > MaxSize)
            {
                return;
            }

            transform.localScale = new Vector3(distance, distance, distance);
        }
    }
}
