/*
 * Spins this object about its forward axis at 100 degrees per second, scaled by frame time so the
 * speed ignores frame rate.
 */
using UnityEngine;

namespace NORLAVEX.Core.Ui
{
    public class CircleAnimation : MonoBehaviour
    {
        private const float Speed = -100;

        private Transform _transform;

        private void Start()
        {
            _transform = transform;
        }

        private void Update()
        {
            _transform.Rotate(Vector3.forward * Time.deltaTime * Speed);
        }
    }
}
