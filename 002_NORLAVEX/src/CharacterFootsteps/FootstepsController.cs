/*
 * Turns foot positions into footprint particles on the ground. The public left and right methods
 * read the foot transform and flatten its position and its up direction to a heading. They then
 * pass the result to the injected IFootstepManager.
 */
using UnityEngine;
using Zenject;

namespace NORLAVEX.CharacterFootsteps
{
    public class FootstepsController : MonoBehaviour
    {
        /// <summary>
        /// One cooldown, in real time, shared by both feet. A second step within 0.1 s of the last
        /// one placed is dropped.
        /// </summary>
        private const float MinTimeBetweenStep = 0.1f;
        
        [SerializeField] private Transform _footLeft;
        [SerializeField] private Transform _footRight;
        
        private Vector3 _position;
        private float _rotation;
        private float _lastFootstep;
        private Vector3 _projected;
        [Inject] private IFootstepManager _footstepManager;

        public void CreateFootstepLeft() => AddFootstep(_footLeft);

        public void CreateFootstepRight() => AddFootstep(_footRight);

        private void AddFootstep(Transform foot)
        {
            if (foot != null && Time.realtimeSinceStartup - _lastFootstep > MinTimeBetweenStep)
            {
                _position = foot.position;
                _position.y = 0.032f;
                // The foot's up vector, flattened onto the ground, gives the heading of the print.
                _projected = foot.up;
                _projected.y = 0f;
                _rotation = GetAngle360(_projected, Vector3.forward);
                CreateFootstep(_position, _rotation);
            }
        }
        
        /// <summary>
        /// Vector3.Angle only gives 0 to 180, so headings on the -x side are mirrored. For
        /// (-1,0,0), the angle to forward is 90 and the angle to right is 180, which gives 270. For
        /// (1,0,0) the result stays 90.
        /// </summary>
        private float GetAngle360(Vector3 from, Vector3 to)
        {
            var angle = Vector3.Angle(from, to);

            if (Vector3.Angle(Vector3.right, from) > 90)
            {
                angle = 360 - angle;
            }

            return angle;
        }
        
        private void CreateFootstep(Vector3 position, float rotation)
        {
            if (_footstepManager != null)
            {
                // The cooldown timestamp only moves when a manager exists, so steps taken while
                // none is injected do not block later ones.
                _lastFootstep = Time.realtimeSinceStartup;
                _footstepManager.AddFootstep(position, rotation);
            }
        }
    }
}
