/*
 * Animate resets the scale to one and loops a yoyo tween to 0.95 every 0.65 seconds; Deactivate
 * kills it, keeping whatever scale is current.
 */
using DG.Tweening;
using UnityEngine;

namespace NORLAVEX.UI
{
    public class PulseComponent : MonoBehaviour
    {
        public void Animate()
        {
            transform.localScale = Vector3.one;
            transform.DOScale(0.95f, 0.65f)
                .SetLoops(-1, LoopType.Yoyo);
        }

        public void Deactivate()
        {
            transform.DOKill();
        }
    }
}
