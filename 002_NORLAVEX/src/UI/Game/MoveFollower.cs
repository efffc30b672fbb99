/*
 * Rotates a pointer in the screen plane to mirror the followed transform's heading: a local yaw of
 * 90 degrees gives a z rotation of -90. Nothing moves until InitFollow is called.
 */
using UnityEngine;

namespace NORLAVEX.UI.Game
{
    public class MoveFollower : MonoBehaviour
    {
        [SerializeField]
        private Transform _pointerTransform;
        private Transform _followFor;

        public void InitFollow(Transform followFor)
        {
            _followFor = followFor;
        }

        private void Update()
        {
            if (_followFor != null)
            {
                _pointerTransform.localEulerAngles = new Vector3(0f, 0f, _followFor.localEulerAngles.y* -1);
            }
        }
    }
}
