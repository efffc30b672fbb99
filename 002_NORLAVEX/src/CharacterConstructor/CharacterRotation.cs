/*
 * Lets the user spin the first CharacterConstructor found among this object's children by dragging
 * the mouse sideways. After the mouse is released, a countdown can begin that eases the character
 * back to its rest rotation. StartRotation must be called to begin a drag. Update then rotates the
 * character while button 0 is held, and ends the drag when the button is released. When
 * AutoRestoreTime has passed without a new drag, RestoreRotation starts a blend back to identity
 * lasting AutoRotationTime seconds.
 */
using UnityEngine;

namespace NORLAVEX.CharacterConstructor
{
    public class CharacterRotation : MonoBehaviour {
        private const float RotationCoefficient = 6.0f;
        
        /// <summary>
        /// Set in Awake, so the last instance to wake is the one reachable through this field.
        /// </summary>
        public static CharacterRotation Instance;
        
        private bool _isRotating = false;
        private float _prevPosition;
        
        public float AutoRotationTime = 1.0f;
        private bool _autoRotation = false;
        private float _autoRotationTimeCur = 0f;

        public bool IsAutoRestore = true;
        public float AutoRestoreTime = 5.0f;
        private bool _autoRestore = false;
        private float _autoRestoreTimeCur;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// A call made while a blend is already running is ignored, so the timer is not restarted.
        /// </summary>
        public void RestoreRotation()
        {
            if (!_autoRotation)
            {
                _autoRotation = true;
                _autoRotationTimeCur = AutoRotationTime;
            }
        }

        public void StartRotation()
        {
            _isRotating = true;
            // Records the starting x position so the first Update has a reference for the drag.
            _prevPosition = Input.mousePosition.x;
        }

        void Update()
        {
            if (_autoRotation)
            {
                // Each frame lerps from identity toward the current rotation, with t equal to the
                // remaining time divided by AutoRotationTime. The steps therefore build on one
                // another. With AutoRotationTime 1, t is near 1 at first and barely moves the
                // character, and at 0.5 s it lands halfway between identity and the rotation of
                // that frame. Drag input is not read while this runs.
                GetComponentInChildren<CharacterConstructor>().transform.localRotation =
                    Quaternion.Lerp(Quaternion.identity, GetComponentInChildren<CharacterConstructor>().transform.localRotation,
                        Mathf.Clamp01(_autoRotationTimeCur / AutoRotationTime));
                _autoRotationTimeCur -= Time.deltaTime;

                if (_autoRotationTimeCur <= 0)
                {
                    // Snaps exactly to identity at the end, removing any remainder the lerp
                    // leaves.
                    GetComponentInChildren<CharacterConstructor>().transform.localRotation = Quaternion.identity;
                    _autoRotation = false;
                }
            }
            else
            {
                if (_isRotating)
                {
                    // Releasing the button ends the drag and, if IsAutoRestore is set, starts the
                    // restore countdown.
                    if (Input.GetMouseButtonUp(0))
                    {
                        if (IsAutoRestore)
                        {
                            _autoRestore = true;
                            _autoRestoreTimeCur = AutoRestoreTime;
                        }

                        _isRotating = false;
                    }
                    else
                    {
                        if (Input.GetMouseButton(0))
                        {
                            var position = Input.mousePosition.x;
                            float dt = _prevPosition - position;
                            _prevPosition = Input.mousePosition.x;

                            if (Mathf.Abs(dt) > 0.001f)
                            {
                                // The drag is scaled to the screen width, so a drag across the
                                // same fraction of the screen gives the same turn. With a width of
                                // 1000 and a 50 px move to the left, dt is 50, rotateBy is 5, and
                                // the turn is 5 × 6 = 30 degrees around Y.
                                float rotateBy = 100.0f / Screen.width * dt;
                                GetComponentInChildren<CharacterConstructor>().transform.Rotate(0f,
                                    rotateBy * RotationCoefficient, 0f);
                            }
                        }
                    }
                }
                else
                {
                    // The countdown only runs while no drag is active. A new drag pauses it until
                    // the button is released again, and the release resets the countdown.
                    if (IsAutoRestore && _autoRestore)
                    {
                        _autoRestoreTimeCur -= Time.deltaTime;

                        if (_autoRestoreTimeCur <= 0)
                        {
                            RestoreRotation();
                            _autoRestore = false;
                        }
                    }
                }
            }
        }
    }
}
